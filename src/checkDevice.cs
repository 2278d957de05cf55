/*
 * On iPhone, stores the device identifier in wfmac. On every platform, ha takes the four
 * characters from index 2 of wfmac plus a fixed suffix; yanzheng uses ha as its PlayerPrefs key.
 */
using UnityEngine;

public class CheckDevice : MonoBehaviour
{
    string wfmac2 = string.Empty;
    public static string wfmac=string.Empty;
    public static string ha;
    void Start(){
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            wfmac = SystemInfo.deviceUniqueIdentifier;
        }
    wfmac2=CheckDevice.wfmac+"SALT_PLACEHOLDER_X";
    ha=wfmac2.Substring(2,4);
    }
}
