/*
 * Static bridge from Unity to Android. Most methods get the current activity from UnityPlayer and
 * call one of its instance methods by name. getKey and CopyPicToDCIM call static methods on a
 * native utility class instead. ShareTuwen and ShareImage stay in C#: they open the
 * ShareToMutilPlatform panel and store the content, with a flag saying whether it is an image.
 */
using UnityEngine;
using System.Collections;

public class UnityCallAndroid : MonoBehaviour
{
    public static string keys=string.Empty;
	
	public static void CancelDownload()
	{
		// Java method names are case-sensitive, so this calls "CancelDownLoad" as spelled there,
		// not the C# spelling.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("CancelDownLoad");
	}

    public static string getKey()//获取key
    {
        AndroidJavaClass jcs = new AndroidJavaClass("com.lanbevan.Tools.NativeUtils");
        // Returns the string from the native GetTheKey call; the static keys field is not set
        // here.
        return jcs.CallStatic<string>("GetTheKey");  
              
    }

    public static void QRCode()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Show");    
    }

    public static void ShareTuwen(Hashtable content, string callbackObjectName)
    {
		ShareToMutilPlatform.Instance.PopMessageBox();
		// false sends the later button tap to ShareJavaInterface.ShareTuwen; ShareImage below
		// passes true instead.
		ShareToMutilPlatform.Instance.RequestMessage(content,false);
    }

	public static void ShareImage(Hashtable content,string callbackObjectName)
	{
		ShareToMutilPlatform.Instance.PopMessageBox();
		ShareToMutilPlatform.Instance.RequestMessage(content,true);
	}


	//显示加载
	public static void ShowLoading()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ShowLoading");
	}
	
	//隐藏加载
	public static void HideLoading()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("HideLoading");
	}

	//显示消息框
	public static void ShowDebugMessage(string msg)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ShowMessage",msg);	
	}

	/// <summary>
	/// 将截图保存到DICM文件夹
	/// </summary>
	/// <param name="path">Path.</param>
	public static void SavePicIntoDCIM(string path)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("SavePic",path);	
	}

	public static void CopyPicToDCIM(string path,string filename)
	{	
		// Unlike SavePicIntoDCIM, this also passes a file name, and it calls the utility class
		// statically instead of the activity.
		AndroidJavaClass jc = new AndroidJavaClass("com.lanbevan.Tools.NativeUtils");
		jc.CallStatic("SavePicToDCIM",new object[]{path,filename});
	}

	/// <summary>
	/// 初始化OSS
	/// </summary>
	/// <param name="p">key,secret,bucketName</param>
	public static void InitOss(string[] p)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Wrapped in object[] so the string array goes to Java as a single argument instead of
		// being expanded as params.
		jo.Call("InitOss",new object[]{p});
	}

	/// <summary>
	/// 设置下载队列
	/// </summary>
	/// <param name="downLists"> name|objectkey|md5value</param>
	public static void DownLoadList(string[] downLists)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// The same object[] wrapping keeps the whole list as one argument to InitDownList.
		jo.Call("InitDownList",new object[]{downLists}); 
		foreach (string str in downLists) {
			AndroidJNI.NewStringUTF(str);
		}
	}

	public static void BeginDownload()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("BeginDownLoad"); 
	}
}
