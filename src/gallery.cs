/*
 * Draws a back button and listens for the Escape key. Both set loadingProgress.loadName to
 * "Game_page" and switch to the "loading" scene, which then loads that page.
 */
using UnityEngine;

public class gallery : MonoBehaviour
{
    GUISkin skin2;
    Rect btnPos;
    float btnSize;
    public static string backSceneName;
    // Use this for initialization
    void Start ()
    {
                skin2 = Resources.Load ("GUISkin2") as GUISkin;
        // The button is a sixth of the screen height on screens wider than 1.5:1, otherwise an
        // eighth. It sits 10 pixels in from the top right. For example, 1920x1080 has an aspect of
        // 1.78, giving a 180-pixel button at x = 1920 - 180 - 10 = 1730.
        if (((float)Screen.width / Screen.height) > 1.5f) {
            btnSize = Screen.height / 6;
            btnPos = new Rect (Screen.width - btnSize - 10, 10, btnSize, btnSize);  
        } else {
            btnSize = Screen.height / 8;
            btnPos = new Rect (Screen.width - btnSize - 10, 10, btnSize, btnSize);  
        }
        // A null or empty backSceneName falls back to "first2".
        if(backSceneName==null||backSceneName.Length==0)
        {
                backSceneName="first2";
        }
    }
	
    // Update is called once per frame
    void Update ()
    {
           if(Input.GetKeyDown(KeyCode.Escape)){
            GetComponent<AudioSource>().Play();
               loadingProgress.loadName="Game_page";
            Application.LoadLevel("loading");
          }		
    }
    void OnGUI(){
        if (GUI.Button (btnPos, string.Empty,skin2.GetStyle("btn_back"))) {
            GetComponent<AudioSource>().Play ();
              loadingProgress.loadName="Game_page";
        Application.LoadLevel ("loading");
        }
    }
}
