/*
 * Shows a series of help sprites on one plane, paged by horizontal swipes read in OnGUI. It also
 * handles a back button and the Escape key, and both lead to the loading scene with Game_page as
 * its target. picNum is the index shared by nextHelpPage and previousHelpPage. Start shows
 * picture[0], so picture must not be empty. Raycasts use the Camera on this object, which also
 * holds the click sound.
 */
using UnityEngine;
public class Help_Page : MonoBehaviour {
	int picNum = 0;
	public Sprite[] picture;
	public GameObject picPlane;
	public GameObject help_back;
	public Sprite back_black;
	public Sprite back_w;
	Vector2 firstPos = Vector2.zero;
	Vector2 secondPos = Vector2.zero;

	// Use this for initialization
	void Start () {
		picPlane.GetComponent<SpriteRenderer>().sprite = picture[0];
	}
	
	// Update is called once per frame
	void Update () {
        // A press darkens the back button only when the ray hits the collider named help_back.
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hitInfo;
            if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hitInfo))
            {
                print(">>>>>>>>>>>>>>>>>" + hitInfo.collider.name);
                if (hitInfo.collider.name == "help_back")
                {
                    //先播放声音再执行事件
                    GetComponent<AudioSource>().Play();
                    help_back.GetComponent<SpriteRenderer>().sprite = back_black;
                }
            }



        }
        if (Input.GetMouseButtonUp(0))
        {
            // The white sprite is restored on every release, even when the press began elsewhere.
            help_back.GetComponent<SpriteRenderer>().sprite = back_w;

            RaycastHit hitInfo;
            //碰撞检测
            if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hitInfo))
            {
                // Any collider hit on release starts the scene change, whichever collider it is.
                help_back.GetComponent<SpriteRenderer>().sprite = back_w;
                // The destination goes into the static loadName before the switch to the loading
                // scene.
                loadingProgress.loadName = "Game_page";
                Application.LoadLevel("loading");
                
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GetComponent<AudioSource>().Play();
            loadingProgress.loadName = "Game_page";
            Application.LoadLevel("loading");
        }
	}

	void OnGUI()
	{
		// The press position is stored in GUI coordinates so the release can be compared with it.
		if (Event.current.type == EventType.MouseDown) {
			//手指按下屏幕   
			firstPos = Event.current.mousePosition; 


		}
		if (Event.current.type == EventType.MouseUp) {   
			secondPos = Event.current.mousePosition;   
			// The swipe must exceed 80 pixels. For example, a press at x=300 and a release at
			// x=200 gives 100, so the next page shows, while a 50-pixel drag changes nothing. The
			// two checks cannot both pass.
			if (firstPos.x - secondPos.x > 80) {		//往左滑动
				print ("left");
				nextHelpPage ();


				print("sec:"+secondPos);			
			} 
			if (secondPos.x - firstPos.x > 80) {		//往右滑动

				print ("right");
				previousHelpPage ();


			}
			// The release point becomes the new start point.
			firstPos = secondPos;
		}   

	}
	void nextHelpPage(){//下一帮助介绍
		// picNum is raised first and pulled back if it passes the end. With 3 pictures at picNum
		// 2, it becomes 3, is reset to 2, and the sprite stays the same.
		picNum++;
		if (picNum >= picture.Length) {
			picNum = picture.Length-1;
		} else {
		
			picPlane.GetComponent<SpriteRenderer>().sprite = picture [picNum];
			// Slides the plane in from x=1.5 to its current place. The previous-page move uses
			// -1.5, so the motion follows the swipe direction.
			iTween.MoveFrom (picPlane, iTween.Hash ("x", 1.5f, "time", 0.01f));
			
		}
	}

	void previousHelpPage(){//上一帮助介绍
		
		picNum--;
		if (picNum < 0) {
			picNum = 0;
		} else {
			
			picPlane.GetComponent<SpriteRenderer>().sprite = picture [picNum];
			iTween.MoveFrom (picPlane, iTween.Hash ("x", -1.5f, "time", 0.01f));
		}
		
	}


}
