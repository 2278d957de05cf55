/*
 * Sets three clock hands to the local time at start, then turns them a small step every 0.1 s by
 * calling GoTimeIng again and again through Invoke.
 */
using UnityEngine;



public class Clock_time : MonoBehaviour {
	public GameObject Miao;
	public GameObject Shi;
	public GameObject Fen;
	
	
	private System.DateTime DtNow;
	private float NumShi;
	private float NumFen;
	private float NumMiao;
	
	// Use this for initialization
	void Start () {
		DtNow = System.DateTime.Now;
		NumShi = DtNow.Hour;
		// Converts to a 12-hour dial; 0 and 12 both give a whole turn or none.
		if (NumShi > 12) {
				NumShi -= 12;
		}
		NumFen = DtNow.Minute;
		NumMiao = DtNow.Second;
		
		Miao.transform.localRotation = Quaternion.Euler (0, 0, NumMiao * 6);
		Fen.transform.localRotation = Quaternion.Euler (0, 0, NumFen * 6 + NumMiao / 60 * 6);
		// For example, 3:30 gives an hour angle of 3*30 + 30/60*30 = 105 degrees.
		Shi.transform.localRotation = Quaternion.Euler (0, 0, NumShi * 30 + NumFen / 60 * 30);
		
		Invoke ("GoTimeIng", 0.1f);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	
	
	void GoTimeIng()
	{
		// Per 0.1 s step: the second hand moves 6 deg/s * 0.1 = 0.6, the minute hand 6/60 * 0.1 =
		// 0.01, and the hour hand 30/3600 * 0.1 ≈ 0.000833.
		Miao.transform.Rotate(new Vector3(0,0,0.6f),Space.Self);
		Fen.transform.Rotate(new Vector3(0,0,0.01f),Space.Self);
		Shi.transform.Rotate(new Vector3(0,0,0.000833f),Space.Self);
		Invoke ("GoTimeIng", 0.1f);
		
	}
}
