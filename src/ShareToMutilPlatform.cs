/*
 * Runs a share panel that slides in and out with iTween and turns a tap on one of its buttons into
 * a native share. UnityCallAndroid stores the content with RequestMessage and opens the panel with
 * PopMessageBox, which sets the static allowShare. Update then casts a ray through shareCamera on
 * each mouse release and uses the hit object's name as the platform key. After a share,
 * PickupMessageBox slides the panel back and clears allowShare.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShareToMutilPlatform :MonoBehaviour
{
	/// <summary>
	/// The name of the interface.
	/// </summary>
	public const string WECHAT = "logo_wechat";
	/// <summary>
	/// These values must equal the names of the panel's button objects, because Update passes
	/// hit.transform.name straight into the share switch.
	/// </summary>
	public const string WECHATMOMENTS = "logo_wechatmoments";
	public const string QQ = "logo_qq";
	public const string QZONE = "logo_qzone";
	public const string WEIBO = "logo_sinaweibo";

	public Camera shareCamera;//获取分享平台

	Hashtable contents = new Hashtable();

	ShareJavaInterface share;

	static  ShareToMutilPlatform instance;

	bool isImage;

	Vector3 oldPos;

	public Vector3 uPos;

	public static bool allowShare = false;

	public void RequestMessage(Hashtable contents ,bool isImage)
	{
		this.contents = contents;
		this.isImage = isImage;
	}


	public void PopMessageBox(bool defined = false)
	{
		if(allowShare == false)
		{
			// With defined true, the flag changes but the panel does not move.
			if(defined == false)
			{
				print("1111111111");
				iTween.MoveTo(this.gameObject,iTween.Hash("position",uPos,"time",0.5f,"islocal",true));
				allowShare = true;
			}
			else
			{
				allowShare = true;
			}
		}
	}

	public void PickupMessageBox(bool defined = false)
	{
		if(allowShare == true)
		{
			if(defined == false)
			{
				print("1111111111");
				iTween.MoveTo(this.gameObject,iTween.Hash("position",oldPos,"time",0.5f,"islocal",true));
				allowShare = false;
			}
			else
			{
				allowShare = false;
			}
		}
	}

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);

		// oldPos is read after the 0.5 s wait and is where PickupMessageBox moves the panel back
		// to. Until this point share is null and oldPos is unset.
		oldPos = transform.localPosition;

		share = new ShareJavaInterface();
		share.InitSharePlugins();
	}
	
	// Update is called once per frame
	void Update () {
		if(allowShare == true && contents != null)
		{
			if(Input.GetMouseButtonUp(0))
			{
				Ray ray = shareCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					// Hitting the object named "share" does nothing. Any other name goes to the
					// switch, and the panel closes even when that name matches no platform.
					if(hit.transform.name != "share")
					{
						if(isImage)
							share.ShareImage(contents,hit.transform.name);
						else
							share.ShareTuwen(contents,hit.transform.name);
						PickupMessageBox();
					}
				}
			}
		}
	}

	public static ShareToMutilPlatform Instance
	{
		get
		{
			if(instance == null)
			{
				// The instance is found lazily and cached. If the scene has none, the error is
				// logged and null is returned.
				instance = (ShareToMutilPlatform)FindObjectOfType(typeof(ShareToMutilPlatform));
				if(instance == null)
				{
					Debug.LogError("An instance of" + typeof(ShareToMutilPlatform) + "is needed in the scene,but there is none!");
				}
			}
			return instance;
		}
	}
}
