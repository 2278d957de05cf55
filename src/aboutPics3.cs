using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class aboutPics3 : MonoBehaviour
{
    public GameObject[] plane;
    private enum States
    {
        listPic,
        viewingBigPic,
        Deleting,
        loading,
    }
    private States currentState; //当前状态
    private string dirPic;//小图路径
    private string dirPicB; //大图路径
    private ArrayList filesPathsAl = new ArrayList();//已有图片路径集合，小图
    private ArrayList filesPathsAlB = new ArrayList();//已有图片路径集合，大图
    private string path0;//加载图片时所需
    private int picsPerPage; //每页最大图片数目
    public TextMesh text01;
    // Use this for initialization
    void Awake ()
    {
        dirPic=Application.persistentDataPath+"/smallPic";
        dirPicB=Application.persistentDataPath+"/bigPic";
    filesPathsAl=GetFilesPaths (dirPic); //将小图路径集合，写入到filesPathsAl
    filesPathsAlB=GetFilesPaths (dirPicB);//将大相册图片集合，写入到filesPathsAlB
    filesPathsAl.Reverse ();//集合倒序
    filesPathsAlB.Reverse ();
    }
  public   GUISkin skin2;
    Rect btnPos;
    string[] tex
    = {"当前相册没有照片!",
        "点击选中希望删除的照片,再次按下“删除按钮”可将其删除.",
    "正在删除,请稍候...","正在加载,请稍候..."};
   public float btnSize;
    void Start () 
    {
        //自适应分辨率按钮大小
        if (((float)Screen.width/Screen.height)>1.5f) {
            btnSize=Screen.height/6;
            btnPos = new Rect (Screen.width - btnSize - 10, 10, btnSize, btnSize);  
        } else 
        {
            btnSize=Screen.height/8;
            btnPos = new Rect (Screen.width - btnSize - 10, 10, btnSize, btnSize);  
        }
 
picsPerPage= plane.Length;
NoPlanes();
       if(Application.platform==RuntimePlatform.IPhonePlayer){path0="file://";}
       else if(Application.platform == RuntimePlatform.WindowsWebPlayer)
       {
              path0="file://c:/";
       }
       else if(Application.platform==RuntimePlatform.WindowsEditor)
       {
              path0="file:///";
       }
       else
       {
              path0="file:///";
       }FreshPageMaxNum ();
    StartCoroutine (ShowPics (1));
    }
    int pageCurrentNum = 1;
    int pageMaxNum = 1;
    ArrayList delPics = new ArrayList();
    string hitName = string.Empty;
    string hitName2 = string.Empty;
    void Update ()
    {
        if (currentState == States.listPic
            ||
            currentState == States.viewingBigPic)
        {
            if (Input.GetMouseButtonDown (0)) {
                Ray ray = 
                            Camera.main.ScreenPointToRay (Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast (ray, out hit)) {
                    hitName = hit.transform.name;
                  
                }
            }
            if (Input.GetMouseButtonUp (0)) {
                Ray ray =
                            Camera.main.ScreenPointToRay (Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast (ray, out hit)) {
                    hitName2 = hit.transform.name;
                    if (hitName2 == hitName && currentState != States.viewingBigPic) {
                            
                            GameObject plHited = hit.collider.gameObject;
                            v3Temp=plHited.transform.position;
                            //得到个数10以下和10以上使用的不同
                            if(plane.Length<10){
                                shareIndex=System.Convert.ToInt16(
                                    hit.transform.name.Substring(3,1))
                                    +(pageCurrentNum-1)*(picsPerPage);
                            }else{
                                shareIndex=System.Convert.ToInt16(
                                    hit.transform.name.Substring(3,2))
                                    +(pageCurrentNum-1)*(picsPerPage);
                            }
                            
                          var url3=filesPathsAlB[shareIndex].ToString ();

                            //加载之前要终止所有协程
                            StopAllCoroutines ();
                            StartCoroutine(
                                LoadBigPic(url3));
                    } else if (currentState == States.viewingBigPic 
                            &&  hit.transform.gameObject.name == hitName2) {
                            ViewBack ();
                    }                    
                }
            }
        }
                
       
 
        if (currentState==States.Deleting &&
                Input.GetMouseButtonDown(0)) {
                RaycastHit hit;
                            Ray ray = 
                                Camera.main.ScreenPointToRay (Input.mousePosition);
                            if (Physics.Raycast (ray, out hit)) {
                if(plane.Length<10){
                    
                                int i=System.Convert.ToInt16
                                (
                                        hit.transform.name.Substring(3,1)
                                );
                                if (!delPics.Contains(i))  {
                                              plane[i].transform.GetChild(0).gameObject.SetActive(true);
                                    delPics.Add(i);
                                }  else {
                                               
                                        plane[i].transform.GetChild(0).gameObject.SetActive(false);
                                        delPics.Remove(i);
                                }   
                            }
            else
            {
                
                            int i=System.Convert.ToInt16
                                (
                                        hit.transform.name.Substring(3,2)
                                );
                                if (!delPics.Contains(i)) {
                                             plane[i].transform.GetChild(0).gameObject.SetActive(true);
                                    delPics.Add(i);
                                }  else {
                                            plane[i].transform.GetChild(0).gameObject.SetActive(false);
                                              delPics.Remove(i);
                                }  
                            }

                            }
        }
  

    }
    Vector3 v3Temp;

    void OnGUI (){
                if (currentState==States.listPic ||
                    currentState == States.Deleting) {
                    if (GUI.Button (new Rect (btnPos.x - btnSize - 50, 10, btnSize, btnSize), string.Empty,skin2.GetStyle("btn_del"))) 
                    {
                    
                        if (filesPathsAl.Count != 0) {
                            GetComponent<AudioSource>().Play ();
                            if(currentState == States.listPic)
                            currentState = States.Deleting;
                            else if(currentState == States.Deleting)
                                currentState = States.listPic;
                            if(currentState == States.Deleting)
                            {
                                for(int j=0;j<plane.Length;j++)
                                {
                                plane[j].transform.localScale -= new Vector3(0.03f,0,0.03f);
                                }
                            }else
                            {
                                for(int j=0;j<plane.Length;j++)
                                {
                                    plane[j].transform.localScale += new Vector3(0.03f,0,0.03f);
                                    
                                }
                            }
                            if (delPics.Count != 0) {
                                delPics.Sort ();
                                delPics.Reverse ();
                                foreach (int i in delPics) {
                                    int j = (pageCurrentNum - 1) * picsPerPage + i;                            
                                    FileInfo fi=
                                        new FileInfo (filesPathsAl [j].ToString ());

                                    fi.Delete ();
                                    FileInfo fi2=
                                        new FileInfo (filesPathsAlB [j].ToString ());
                                    fi2.Delete ();
                                    plane [i].transform.GetChild(0).gameObject.SetActive (false);
                                }
                                foreach (int i in delPics) {
                                    int j = (pageCurrentNum - 1) * picsPerPage + i;   
                                    filesPathsAl.RemoveAt (j);
                                    filesPathsAlB.RemoveAt (j);
                                }
                                delPics.Clear ();
                                NoPlanes ();
                                FreshPageMaxNum ();                        
                        
                                StartCoroutine (ShowPics (pageCurrentNum));
                            }
                        }
                    }
                }

        if (currentState == States.listPic){
            if(Event.current.type==EventType.MouseDown){
                first=Event.current.mousePosition;
            }
            if(Event.current.type==EventType.MouseUp){
                second=Event.current.mousePosition;
                if(first.x-second.x>70){PageDown();}
                if(second.x-first.x>70){PageUp();}
            first=second;
            }
        }//左右滑动翻页


        if (currentState == States.viewingBigPic) {
            if (GUI.Button (new Rect (btnPos.x - btnSize-10, 10, btnSize, btnSize), 
                string.Empty,skin2.GetStyle("btn_share"))) {
                GetComponent<AudioSource>().Play ();
                var url= filesPathsAlB[shareIndex].ToString ();
                Debug.Log(url);
                Hashtable imageOption = new Hashtable();
                imageOption["path"] = url;
                imageOption["title"] = "《魔幻砂画》";
                imageOption["description"] = "我用一把砂子，还你一个世界！——《魔幻砂画》";
                imageOption["url"] = "http://dwz.cn/1HIM5j";
                UnityCallAndroid.ShareImage(imageOption,gameObject.name);
            }        
        }
    }
    int shareIndex;
    Vector2 first, second;      
    //得到某文件夹下的所有文件，返回路径集合
    ArrayList GetFilesPaths (string picPath)
    {
        ArrayList arrayList = new ArrayList ();
        string[] fileLists = Directory.GetFiles (picPath);
        for (int i=0; i<fileLists.Length; i++) {
            arrayList.Add (fileLists [i]);
        }
        return arrayList;
    }

    IEnumerator ShowPics (int pageNum)
    {
        if (pageNum > pageMaxNum) {
            pageNum = pageMaxNum;
            pageCurrentNum = pageMaxNum;
        }
        int firstPicIndex = (pageNum - 1) * (picsPerPage);
        int amount = 0;
        if (pageNum < pageMaxNum) {
            amount = picsPerPage;
        } else if (pageNum == pageMaxNum) {
            if (filesPathsAl.Count % picsPerPage != 0) {
                amount = filesPathsAl.Count % picsPerPage;
            } else {
                if (filesPathsAl.Count != 0) {
                    amount = picsPerPage;
                }
            }
        }
        if (pageNum <= pageMaxNum &&
        pageNum >= 1) {
            for (int i=0; i<amount; i++) {
                WWW www = new WWW (path0 +
                    filesPathsAl [firstPicIndex + i]);
                yield return www;
                if (www.isDone) {
                                plane [i].SetActive (true);
                    plane [i].GetComponent<Renderer>().material.mainTexture = www.texture;
                }
            }
        }
    }
    void FreshPageMaxNum ()
    {
        if (filesPathsAl.Count % picsPerPage == 0) {
            pageMaxNum = filesPathsAl.Count / picsPerPage;
        } else {
            pageMaxNum = filesPathsAl.Count / picsPerPage + 1;
        }
        if (pageCurrentNum > pageMaxNum) {
            pageCurrentNum = pageMaxNum;
        }
    }

    void PageDown ()
    {
        pageCurrentNum++;
        if (pageCurrentNum > pageMaxNum) {
            pageCurrentNum = pageMaxNum;
        } else {     
            StopAllCoroutines ();
            NoPlanes ();
            #if UNITY_WINPHONE
	#elif UNITY_WP8
         Resources.UnloadUnusedAssets();
	#elif UNITY_ANDROID 
	Resources.UnloadUnusedAssets();
	#else
	Resources.UnloadUnusedAssets();
         #endif
            StartCoroutine (ShowPics (pageCurrentNum));    
            hitName = string.Empty;
        }
    }
    void PageUp ()
    {
        pageCurrentNum--;
        if (pageCurrentNum < 1) {
            pageCurrentNum = 1;
        } else {   
            StopAllCoroutines ();
            NoPlanes ();
            #if UNITY_WINPHONE
	#elif UNITY_WP8
         Resources.UnloadUnusedAssets();
	#elif UNITY_ANDROID 
	Resources.UnloadUnusedAssets();
	#else
	Resources.UnloadUnusedAssets();
         #endif
            StartCoroutine (ShowPics (pageCurrentNum));
            hitName = string.Empty;
        }
    }
    public GameObject viewPicPl;
    public GameObject viewPicBg;
    public GameObject viewPicKuang;

    void ViewBigPic (GameObject pl)
    {
        currentState = States.viewingBigPic;
        viewPicBg.SetActive (true);
        viewPicKuang.SetActive (true);
        pl.transform.position = new Vector3 (0, -0.5f, -2f);
        pl.transform.localScale = new Vector3 (1.430465f, 1f, 1.064372f);
    }

    void ViewBack ()
    {
        currentState = States.listPic;
        #if UNITY_WINPHONE
	#elif UNITY_WP8
         Resources.UnloadUnusedAssets();
	#elif UNITY_ANDROID 
	Resources.UnloadUnusedAssets();
	#else
	Resources.UnloadUnusedAssets();
         #endif
        viewPicPl.SetActive (false);
        viewPicBg.SetActive (false);
        viewPicKuang.SetActive (false);
    }
    void NoPlanes ()
    {
        foreach (var pl in plane) {
            pl.transform.GetChild(0) .gameObject.SetActive (false);
            pl.SetActive(false);
        }
#if UNITY_WINPHONE
	#elif UNITY_WP8
         Resources.UnloadUnusedAssets();
	#elif UNITY_ANDROID 
	Resources.UnloadUnusedAssets();
	#else
	Resources.UnloadUnusedAssets();
         #endif
    }

    IEnumerator LoadBigPic(string path)
    {
        currentState = States.viewingBigPic;
        viewPicBg.SetActive (true);
        viewPicKuang.SetActive (true);
        viewPicPl.SetActive (true);
        viewPicPl.transform.localScale = new Vector3 (1.403952f , 0.9071422f , 0.9847384f);
        iTween.ScaleFrom(viewPicKuang,new Vector3(0,0,0),0.5f);
        iTween.ScaleFrom(viewPicPl,new Vector3(0,0,0),0.5f);
        WWW img = new WWW (path0 + path);
        yield return img;
        if (img.isDone) {
            viewPicPl.GetComponent<Renderer>().material.mainTexture = img.texture;
        }
    }
}
