/*
 * Plays or stops a looping sound tied to the currently detected target, whose object is named "P_"
 * + Manager.str + "_loop". A mouse release over that object's collider starts the sound, and the
 * sound stops once Manager.str becomes empty after a detection.
 */
using UnityEngine;

public class Click_par : MonoBehaviour {

	GameObject P_music_loop;
	bool m_bool = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


		if (Manager.list.Count > 0) {
			// The object found here is kept, so it can still be stopped after Manager.str has been
			// emptied.
			P_music_loop = GameObject.Find ("P_"+Manager.str+"_loop");
			m_bool = true;
				} else if(Manager.str == string.Empty && m_bool) { //在没有检视到物体的情况下检视到（渲染的虚拟物体自动消失）音乐自动停止
			m_bool = false;
						if (P_music_loop.GetComponent<AudioSource> ().isPlaying) {
								P_music_loop.GetComponent<AudioSource> ().Stop ();
						}
				}

		RaycastHit hit;
				//射线检测点击例子播放音乐
		if (Input.GetMouseButtonUp(0) && Physics.Raycast(GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition),out hit)) {
						if (hit.collider.name == "P_" + Manager.str + "_loop") {

			if(!P_music_loop.GetComponent<AudioSource> ().isPlaying)
			{
			P_music_loop.GetComponent<AudioSource> ().Play ();
			}
						print ("点击粒子点击粒子点击粒子点击粒子点击粒子点击粒子点击粒子点击粒子点击粒子点击粒子点击粒子" + Manager.str);
						
				}
		}


	}
}
