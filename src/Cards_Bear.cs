/*
 * Each frame while Manager.cutIng is set, checks whether four tracked cubes all project inside a
 * central screen band, and triggers a screenshot once they have stayed in view for half a second.
 * FindCube sets Findcube_bool from the cube positions, and Update tints Manager.color_plane and
 * sets Manager.Image_color to match. getCube must fill Manager.Cube1 to Cube4 for the current
 * Manager.str before FindCube can read them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cards_Bear : MonoBehaviour {

	private Transform tx;
	public  Camera camera_1;
	/// <summary>
	/// The band a cube must fall in runs vertically from 15% to 85% of the screen height, using the
	/// screen size read when the component is created.
	/// </summary>
	private float top_height = Screen.height * 0.85f;
	private float buttom_height = Screen.height * 0.15f;
	private GameObject color_plane;
	private int flag1,flag2,flag3,flag4;
	private int cc;
	private float time1;
	private Animator my_ani;
	private AnimatorStateInfo m_info;
	CropPicture cr;
	bool isCamera;
	/// <summary>
	/// Static, so it is shared by every instance; it blocks repeat captures until a cube leaves
	/// view or cutIng is cleared.
	/// </summary>
	public static bool isYES =true;
	private bool Findcube_bool;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

						if (Manager.cutIng) {
								print (">>>>>>>>>>>>>>>>>>>>>>>>>>>>" + cc);
								FindCube ();
								if (Manager.list.Count > 0) {
									if (Findcube_bool) {
												//检测到物体
												time1 += Time.deltaTime;
												//获取板子上的颜色可视化
												Manager.color_plane.GetComponent<MeshRenderer> ().material.color = new Color (0, 150 / 255f, 255 / 255f, 0);
												Manager.color_plane.GetComponent<MeshRenderer> ().enabled = (true);
										Manager.Image_color = 1;
												// The timer only builds while all four cubes stay in
												// view; any frame with one outside resets it, so 0.5
												// s means 0.5 s without a break.
												if (time1 >= 0.5f && isYES) {
														//判断 0.5秒内无遮挡物 
														//板子截屏数据
														Manager.color_plane.GetComponent<MeshRenderer> ().enabled = (false);
												Manager.Image_color = 0;
														cr = GameObject.Find ("RenderCamera").GetComponentInChildren<CropPicture> ();//截屏
														StartCoroutine (cr.CutImage ());
														time1 = 0f;

														isYES = false;
														// Clearing cutIng stops the checks until other code
														// sets it again.
														Manager.cutIng = false;
												}
										} else {
											Manager.color_plane.GetComponent<MeshRenderer> ().enabled = (true);
											isYES = true;
											time1 = 0;
											// Red at half alpha, with Image_color 2, marks that at
											// least one cube is out of the band.
											Manager.color_plane.GetComponent<MeshRenderer> ().material.color = new Color (Color.red.r, Color.red.g, Color.red.b, 0.5f);
										Manager.Image_color = 2;
										}

					
								}
						} else {
								// Resetting here means a new cutIng period starts its 0.5 s count
								// from zero.
								isYES = true;
								time1 = 0;
						}
				}

		
	public void getCube()
	{
		Manager.Cube1 = GameObject.Find ("ImageTargetB_" + Manager.str + "/CubeA");
		Manager.Cube2 = GameObject.Find ("ImageTargetB_" + Manager.str + "/CubeB");
		Manager.Cube3 = GameObject.Find ("ImageTargetB_" + Manager.str + "/CubeC");
		Manager.Cube4 = GameObject.Find ("ImageTargetB_" + Manager.str + "/CubeD");
	}

	void FindCube()
	{
		//camera_1.WorldToScreenPoint(Cube1.transform.position)获取到物体坐标
		Vector3 Cube1_pos = camera_1.WorldToScreenPoint (Manager.Cube1.transform.position);
		Vector3 Cube2_pos = camera_1.WorldToScreenPoint (Manager.Cube2.transform.position);
		Vector3 Cube3_pos = camera_1.WorldToScreenPoint (Manager.Cube3.transform.position);
		Vector3 Cube4_pos = camera_1.WorldToScreenPoint (Manager.Cube4.transform.position);
		if (Cube1_pos.x <= Screen.width && Cube1_pos.y <= top_height && Cube1_pos.x > 0 && Cube1_pos.y > buttom_height) {
			flag1 = 1;
		} else {
			flag1 = -1;
		}
		
		if (Cube2_pos.x <= Screen.width && Cube2_pos.y <= top_height && Cube2_pos.x > 0 && Cube2_pos.y > buttom_height) {
			flag2 = 1;
		} else {
			flag2 = -1;
		}
		
		if (Cube3_pos.x <= Screen.width && Cube3_pos.y <= top_height && Cube3_pos.x > 0 && Cube3_pos.y > buttom_height) {
			flag3 = 1;
		} else {
			flag3 = -1;
		}
		
		if (Cube4_pos.x <= Screen.width && Cube4_pos.y <= top_height && Cube4_pos.x > 0 && Cube4_pos.y > buttom_height) {
			flag4 = 1;
		} else {
			flag4 = -1;
		}
		
		// Each flag is +1 or -1, so cc is 4 only when all four cubes are inside; one outside gives
		// 1+1+1-1 = 2.
		cc = flag1 + flag2 + flag3 + flag4;
		
		if (cc >= 4) {
			Findcube_bool = true;
		} else {
			Findcube_bool = false;
		}
	}
}
