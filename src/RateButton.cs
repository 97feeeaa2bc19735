using UnityEngine;

public class RateButton : MonoBehaviour
{
    public string iOSID = "YOUR_IOS_APP_ID";
    public string AndroidID = "YOUR_ANDROID_APP_ID";

    public void RateApp()
    {        
        // Only the Android store link is opened, and iOSID is not used.
        Application.OpenURL(string.Format("market://details?id={0}",AndroidID));
    }
}
