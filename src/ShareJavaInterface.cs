/*
 * Wraps a static native Java class that performs social sharing. InitSharePlugins creates the
 * class handle and sends it the three app identifiers. It must run before any share call, because
 * share stays null until then. ShareImage and ShareTuwen map a platform constant from
 * ShareToMutilPlatform to a native method name. Both helpers then send the hashtable's path,
 * title, description and url to that method as one four-string array.
 */
using UnityEngine;
using System.Collections;

public class ShareJavaInterface 
{
	private AndroidJavaClass share;

	/// <summary>
	/// 初始化分享配置
	/// </summary>
	public void InitSharePlugins()
	{
		share = new AndroidJavaClass("com.lanbevan.share.ShareNativeUtils");
		string[] platform = new string[] {ShareConfigProfile.WECHAT_APP_ID,ShareConfigProfile.QQ_APP_ID,ShareConfigProfile.WEIBO_APP_KEY};
		// The array is wrapped in object[] so it reaches Java as one String[] argument. Passed
		// bare, it would be spread into three separate params arguments.
		share.CallStatic("InitSharePlatformId",new object[]{platform});
	}

	/// <summary>
	/// 分享图片
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="platform">Platform标识，从ShareToMutilPlatform类中获取</param>
	public void ShareImage(Hashtable content,string platform)
	{
		// A platform string that matches no case makes no native call. QZONE goes through the
		// tuwen helper even for an image share.
		switch (platform)
		{
		case ShareToMutilPlatform.WECHAT:
			ShareImageToWhickPlatform(content,"WechatShareImageToFriend");
			break;
		case ShareToMutilPlatform.WECHATMOMENTS:
			ShareImageToWhickPlatform(content,"WechatShareImageToMoment");
			break;
		case ShareToMutilPlatform.QQ:
			ShareImageToWhickPlatform(content,"QQShareImage");
			break;
		case ShareToMutilPlatform.QZONE:
			ShareTuwenToWhickPlatform(content,"QZoneShareTuwen");
			break;
		case ShareToMutilPlatform.WEIBO:
			ShareImageToWhickPlatform(content,"WeiboShareImage");
			break;
		}
	}

	/// <summary>
	/// 分享图文
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="platform">Platform标识，从ShareToMutilPlatform类中获取</param>
	public void ShareTuwen(Hashtable content,string platform)
	{
		switch (platform)
		{
		case ShareToMutilPlatform.WECHAT:
			ShareTuwenToWhickPlatform(content,"WechatShareTuwenToFriend");
			break;
		case ShareToMutilPlatform.WECHATMOMENTS:
			ShareTuwenToWhickPlatform(content,"WechatShareTuwenToMoment");
			break;
		case ShareToMutilPlatform.QQ:
			ShareTuwenToWhickPlatform(content,"QQShareTuwen");
			break;
		case ShareToMutilPlatform.QZONE:
			ShareTuwenToWhickPlatform(content,"QZoneShareTuwen");
			break;
		case ShareToMutilPlatform.WEIBO:
			ShareTuwenToWhickPlatform(content,"WeiboShareTuwen");
			break;
		}
	}

	/// <summary>
	/// 分享图片到自定义平台
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="methodName">Activity中对应的方法名</param>
	public void ShareImageToWhickPlatform(Hashtable content,string methodName)
	{
		//图片本地路径,标题,描述,链接URL
		string filePath = content["path"].ToString();
		string title = content["title"].ToString();
		string desc = content["description"].ToString();
		string url = content["url"].ToString();
		
		// The native side reads these by position: path, title, description, url. A missing key
		// makes content[key] null, and ToString then throws NullReferenceException.
		string[] info = new string[] {filePath,title,desc,url};
		share.CallStatic(methodName,new object[]{info});
	}
	
	/// <summary>
	/// 分享图文到自定义平台
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="methodName">Activity中对应的方法名</param>
	public void ShareTuwenToWhickPlatform(Hashtable content,string methodName)
	{
		//图片本地路径,标题,描述,链接URL
		string filePath = content["path"].ToString();
		string title = content["title"].ToString();
		string desc = content["description"].ToString();
		string url = content["url"].ToString();
		
		string[] info = new string[] {filePath,title,desc,url};
		share.CallStatic(methodName,new object[]{info});
	}

	
}
