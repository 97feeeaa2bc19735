using UnityEngine;

public class RateButton : MonoBehaviour
{
    public string iOSID = "YOUR_IOS_APP_ID";
    public string AndroidID = "YOUR_ANDROID_APP_ID";

    public void RateApp()
    {        
#if UNITY_IOS
        Application.OpenURL(string.Format("itms-apps://itunes.apple.com/app/id{0}",iOSID));
#else
        Application.OpenURL(string.Format("market://details?id={0}",AndroidID));
#endif
    }
}
