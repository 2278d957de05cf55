/*
 * Checks a six-character activation code and shows the outcome in a prompt window. Clicks are
 * matched by collider name; "testing_btn" passes Page.QRCode_name to GetString, which sets
 * Checking and starts CheckKey. CheckKey posts the code and CheckDevice.wfmac, reads the JSON
 * reply and sets a state. Update turns each non-Normal state into a prompt sprite within one frame
 * and then returns to Normal. A successful check stores 1 under CheckDevice.ha and returns to
 * First_page three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net;
using System.IO;
using System.Text;
using UnityEngine.UI;

public class yanzheng : MonoBehaviour
{

    string TTL2_YanZ;
    public GameObject btn_cam;
    Vector3 textFieldPos;
    Vector3 btnPos;
    public string yanzhengStr;
    public GameObject window;
    public GameObject btn_ok;
    public GameObject btn_b;
    string codeName = "asdqwe";
    public GameObject myTxtWindow;
    public GameObject myTxt;
    public GameObject jump_btn;
    public GameObject ipd_tishi;
    public Sprite ipd_tishi_black;
    public Sprite[] Tishi_pic;
    public Sprite close;
    /// <summary>
    /// Counted by Update only on frames where state is Checking; btn_ok and btn_b reset it to zero.
    /// </summary>
    private float checkTime = 0;
    public static int book_number;
    private int book_Num = 0;
    public static bool tishi_bool = false;

    /// <summary>
    /// Normal through Succeed are 0 to 6. Fourhe1MaxNum and Fourhe1ShowNum are set to 2 and 3, so
    /// they equal NotInternet and KeyError, and Update handles them as those.
    /// </summary>
    private enum States
    {
        Normal,
        Checking,
        NotInternet,
        KeyError,
        MaxNum,
        ShowNum,
        Succeed,
        Fourhe1MaxNum = 2,
        Fourhe1ShowNum = 3,
    }

    private States state = States.Normal;


    /// <summary>
    /// Makes sure an enabled CheckDevice is on this object, because CheckKey and the PlayerPrefs
    /// key read its static wfmac and ha.
    /// </summary>
    void Awake()
    {
        if (!gameObject.GetComponent("CheckDevice")) {
            gameObject.AddComponent<CheckDevice> ();
        } else {
            gameObject.GetComponent<CheckDevice> ().enabled = true;
        }
    }

    // Use this for initialization
    GUISkin skin2;
    float btnHeight, btnWidth;

    void Start()
    {

        skin2 = Resources.Load("GUISkin2") as GUISkin;
        // Screen.height / 8 is integer division before conversion to float; for example, 1080
        // gives 135.
        btnHeight = Screen.height / 8;
        btnWidth = btnHeight;
        window.SetActive (false);
    }

    // Update is called once per frame
    void Update()
    {
        // btn_b is visible only while the prompt shows Tishi_pic[0], the sprite that btn_ok
        // restores.
        if (myTxtWindow.GetComponent<SpriteRenderer>().sprite == Tishi_pic[0]) {
            btn_b.SetActive (true);
        } else {
            btn_b.SetActive (false);
        }
        // Any pending state opens the window; only btn_ok, btn_b or close hide it again.
        if (state != States.Normal) {
            window.SetActive (true);
        }

        // Each branch resets state to Normal in the frame it is seen, so a state acts as a
        // one-shot signal carrying a sprite index: Checking 1, ShowNum 2, MaxNum 3, KeyError 4,
        // NotInternet 5.
        if (state == States.Checking) {
            checkTime += Time.deltaTime;
            if (checkTime > 30) {
                state = States.NotInternet;
            }
            state = States.Normal;
            myTxtWindow.GetComponent<SpriteRenderer>().sprite = Tishi_pic [1];
        } else if (state == States.NotInternet) {
            state = States.Normal;
            myTxtWindow.GetComponent<SpriteRenderer>().sprite = Tishi_pic [5];
        } else if (state == States.KeyError) {
            state = States.Normal;
            myTxtWindow.GetComponent<SpriteRenderer>().sprite = Tishi_pic [4];
        } else if (state == States.MaxNum) {
            state = States.Normal;
            myTxtWindow.GetComponent<SpriteRenderer>().sprite = Tishi_pic [3];
        } else if (state == States.ShowNum) {
            state = States.Normal;
            // ShowNum and Succeed both schedule jhSuccess three seconds later; Succeed changes no
            // sprite.
            Invoke ("jhSuccess", 3);
            myTxtWindow.GetComponent<SpriteRenderer>().sprite = Tishi_pic [2];                      
        } else if (state == States.Succeed) {
            state = States.Normal;
            Invoke ("jhSuccess", 3);
        }

        // On press, only a hit on btn_cam plays the click sound.
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) &&
                hit.collider.name == "btn_cam") {
                GetComponent<AudioSource>().Play();
            } else if (Physics.Raycast(ray, out hit)&&
                hit.collider.name == "jump_btn") {
            }
        }    
        if (Input.GetMouseButtonUp(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast (ray, out hit)) {
                string hitName = hit.collider.name;
                // loadName is set before the "loading" scene starts, because that scene's loader
                // reads it to open Game_page3.
                if (hitName == "jump_btn") {
                    GetComponent<AudioSource>().Play();
                    loadingProgress.loadName = "Game_page3";
                    Application.LoadLevel("loading");
                    tishi_bool = true;
                } else if (hitName == "btn_ok") {
                    // btn_ok restores the first prompt sprite, clears the entered code and the
                    // timer, and closes the window.
                    Page.yanz_bool = true;
                    GetComponent<AudioSource>().Play();
                    Page.QRCode_name = string.Empty;
                    myTxtWindow.GetComponent<SpriteRenderer>().sprite = Tishi_pic [0];
                    window.SetActive (false);
                    state = States.Normal;
                    checkTime = 0;
                    
                } else if (hitName == "btn_b") {
                    GetComponent<AudioSource>().Play();
                    window.SetActive (false);
                    state = States.Normal;
                    checkTime = 0;
                } else if (hitName == "testing_btn") {
                    GetComponent<AudioSource>().Play();
                    DebugScript.debug("QRCode_name.Length=====" + Page.QRCode_name.Length);
                    // Only exactly six characters are sent. For example, "AB12CD" reaches
                    // GetString, while any other length, empty included, clears the code and
                    // queues the key-error prompt. The text field is hidden either way, and the
                    // code is cleared after GetString has copied it.
                    if (Page.QRCode_name.Length == 6) {
                        GetComponent<Page>().inputfield_text.SetActive(false);
                        Page.yanz_bool = true;
                        GetString (Page.QRCode_name);
                        Page.QRCode_name = string.Empty;
                        DebugScript.debug("QRCode_name.Length=====" + Page.QRCode_name);
                    } else {
                        GetComponent<Page>().inputfield_text.SetActive(false);
                        Page.QRCode_name = string.Empty;
                        state = States.KeyError;
                    }
                } else if (hitName == "close") {
                    GetComponent<AudioSource>().Play();
                    window.SetActive (false);
                } 
            }
        }    
        // Escape goes straight to First_page without the loading scene.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            GetComponent<AudioSource>().Play();
            Application.LoadLevel("First_page");
        }
    }

    /// <summary>
    /// Called by name through Invoke from Update.
    /// </summary>
    void jhSuccess()
    {
        Application.LoadLevel("First_page");
    }

    public void GetString(string str)
    {
        // An empty string is ignored. Otherwise Checking makes Update open the window with the
        // checking prompt on the next frame.
        if (str != string.Empty) {
            yanzhengStr = str;
            state = States.Checking;
            DebugScript.debug("yanzhengStr====" + yanzhengStr);
            StartCoroutine(CheckKey(yanzhengStr));
        } 
    }

    private string thekeytmp = string.Empty;

    IEnumerator CheckKey(string theKey)
    {
        // After a half-second wait, the request and the reply read use blocking calls, so they
        // finish inside a single coroutine step on the main thread.
        yield return new WaitForSeconds(0.5f);
        string url = "http://api.sandpainting.example/user/active";

        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        Encoding encoding = Encoding.GetEncoding ("utf-8");
        // Builds a form-encoded body in which null becomes empty and each value is escaped; for
        // example, "AB 12" is sent as "AB%2012". wfAddress is empty on other platforms, since
        // CheckDevice fills wfmac only on iPhone.
        byte[] data = encoding.GetBytes ("code=" + System.Uri.EscapeDataString(theKey ?? string.Empty)
            + "&wfAddress=" + System.Uri.EscapeDataString(CheckDevice.wfmac ?? string.Empty));
        request.ContentLength = data.Length;
        try {                                          
            Stream outstream = request.GetRequestStream ();
            outstream.Write (data, 0, data.Length);
            outstream.Flush ();
            outstream.Close ();

            HttpWebResponse response = (HttpWebResponse)request.GetResponse ();
            Stream instream = response.GetResponseStream ();
            StreamReader sr = new StreamReader (instream, encoding);
            string content = sr.ReadToEnd ();
            Hashtable jsonObj = (Hashtable)MiniJSON.jsonDecode (content);
            DebugScript.debug("content==========" + content);
            // A success reply always writes left_times into myTxt. Only product_code "MHSH" saves
            // 1 under CheckDevice.ha and sets ShowNum; any other product code leaves state
            // unchanged.
            if (jsonObj ["result"].Equals ("success")) {
                myTxt.GetComponent<TextMesh>().text =
               jsonObj ["left_times"].ToString ();
                thekeytmp = jsonObj ["product_code"].ToString();
                if (thekeytmp.Equals("MHSH"))
                {
                    book_Num = 1;
                    PlayerPrefs.SetInt(CheckDevice.ha, 1);
                    state = States.ShowNum;
                    DebugScript.debug("success");             
                }
            } else if (jsonObj ["result"].Equals ("fail") || yanzhengStr == string.Empty) {
                // Only MORE_THAN_THE_NUMBER_OF_ACTIVATION maps to MaxNum; USER_BARCODE_NOT_EXIST,
                // USER_PARAMS_ERROR and unknown codes all map to KeyError.
                if(jsonObj["code"].Equals("USER_BARCODE_NOT_EXIST")){
                    state = States.KeyError;
                    DebugScript.debug("fail");
                }else if(jsonObj["code"].Equals("MORE_THAN_THE_NUMBER_OF_ACTIVATION")){
                    state = States.MaxNum;
                }else if(jsonObj["code"].Equals("USER_PARAMS_ERROR")){
                    state = States.KeyError;
                }else{
                    state = States.KeyError;
                }
            }        
        } catch (System.Exception ex) {
            // Network and parsing exceptions are only logged and set no state, so the window keeps
            // whatever prompt it already shows.
            DebugScript.debug(ex.Message);

        }
        
    }
}
