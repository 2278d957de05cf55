/*
 * Main menu. A press shows a highlight object, and a release hides it and acts on the name of the
 * collider hit: share plays a sound, team loads Team_page, more opens a web page, and start either
 * opens the verification window or goes to the loading scene for Game_page. yz1 decides which
 * branch start takes and is set by JhPicture from PlayerPrefs. Escape quits. While yanz_bool is
 * false, QRCode_name copies the input field text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class Page : MonoBehaviour
{
    public GameObject team_black;
    public GameObject start_black;

    /// <summary>
    /// As a static field it keeps its value across scene loads.
    /// </summary>
    public static bool yz1;//判断是否识别过二维码
    GameObject audio_btn;//播放音频源

    yanzheng yanz;
    public static string QRCode_name = string.Empty;//识别二维码后返回的string
    public static string sences_name;
    GUISkin skin2;
    public static bool yanz_bool = true;
    public static bool IOSbool = true;
    public GameObject y_pic1;
    public Sprite start_W;
    public Camera camera_this;

    private Vector3 vec1;
    public InputField inputfield;
    public GameObject inputfield_text;
    bool ttl_bool_1, ttl_bool_2;

    int book = 1;
    void Start()
    {
        // Start needs a yanzheng child and an object named audio_btn. Otherwise the first button
        // release throws.
        yanz = gameObject.GetComponentInChildren<yanzheng>();
        JhPicture();
        audio_btn = GameObject.Find("audio_btn");
        skin2 = Resources.Load("GUISkin2") as GUISkin;
    }
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Both highlights are hidden on every release, so they never stay on after the pointer
            // leaves a button.
            start_black.SetActive(false);
            team_black.SetActive(false);
            RaycastHit hitInfo1;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo1))
            {
                if (hitInfo1.collider.name == "share")
                {
                    audio_btn.GetComponent<AudioSource>().Play();

                }
                else if (hitInfo1.collider.name == "team")
                {
                    audio_btn.GetComponent<AudioSource>().Play();
                    Application.LoadLevel("Team_page");
                    team_black.SetActive(false);
                }
                else if (hitInfo1.collider.name == "more")
                {
                    audio_btn.GetComponent<AudioSource>().Play();
                    Application.OpenURL("http://www.learning-site.example/");
                }
                else if (hitInfo1.collider.name == "start")//Begin learning
                {
                    start_black.SetActive(false);
                    audio_btn.GetComponent<AudioSource>().Play();
                    // Without verification, the window opens with a cleared input field instead of
                    // loading the game.
                    if (yz1 == false)
                    {
                        yanz.window.SetActive(true);//验证二维码
                        // Setting yanz_bool to false turns on the per-frame copy into QRCode_name
                        // at the end of Update.
                        yanz_bool = false;
                        inputfield_text.SetActive(true);
                        inputfield.text = string.Empty;
                    }
                    else
                    {
                        yanz_bool = true;
                        loadingProgress.loadName = "Game_page";
                        Application.LoadLevel("loading");
                    }
                }



            }
        }
        RaycastHit hitInfo;
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo))
            {
                if (hitInfo.collider.name == "team")//团队
                {

                    team_black.SetActive(true);


                }
                else if (hitInfo.collider.name == "start")
                {
                    start_black.SetActive(true);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();//退出程序
        }
        if (yanz_bool == false)
        {
            QRCode_name = inputfield.text;
        }
    }
    void JhPicture()
    {
        {
            // When the CheckDevice.ha key is saved, the user counts as verified and the start
            // button gets its start_W sprite. An object named start must exist.
            if (PlayerPrefs.HasKey(CheckDevice.ha))
            {
                yz1 = true;
                GameObject.Find("start").transform.GetComponent<SpriteRenderer>().sprite = start_W;
            }

        }
    }
}
