/*
 * Thanks screen. Pressing back_thank plays a sound and shows the back_black overlay. Releasing
 * hides the overlay and, if the pointer is still over back_thank, loads First_page. Escape loads
 * First_page directly.
 */
using UnityEngine;

public class Thanks_ : MonoBehaviour
{
	public GameObject back_black;                  //按下时换的图片
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		RaycastHit hitInfo;
		if (Input.GetMouseButtonDown(0))
		{
            if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hitInfo))
			{
				print(">>>>>>>>>>>>>>>>>" + hitInfo.collider.name);
				if (hitInfo.collider.name == "back_thank")
				{
					//先播放声音再执行事件
					GetComponent<AudioSource>().Play();
					back_black.SetActive(true);						//换图
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			// The overlay is hidden on every release, wherever the pointer ends up.
			back_black.SetActive(false);
            if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hitInfo))
			{
				print(">>>>>>>>>>>>>>>>>" + hitInfo.collider.name);
				if (hitInfo.collider.name == "back_thank")
				{
					back_black.SetActive(false);
					Application.LoadLevel("First_page");
				}
			}
		}
		//返回
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("First_page");
		}
	}
}
