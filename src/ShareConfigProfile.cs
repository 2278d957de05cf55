/*
 * Holds the three share-platform identifiers that InitSharePlugins passes to native code, in this
 * order.
 */
using UnityEngine;

public class ShareConfigProfile
{
	public const string WECHAT_APP_ID = "YOUR_WECHAT_APP_ID";
	public const string QQ_APP_ID = "YOUR_QQ_APP_ID";
	public const string WEIBO_APP_KEY = "YOUR_WEIBO_APP_KEY";
}
