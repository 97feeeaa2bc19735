using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

#if UNITY_ANDROID 
using EasyMobile;
#endif

public class ShareButton : MonoBehaviour {
#if UNITY_ANDROID 
    public void ShareMessage()
    {
        StartCoroutine (ShareScreenShotUsingShareSheet ());

    }

    private IEnumerator ShareScreenShotUsingShareSheet ()
    {
        yield return new WaitForEndOfFrame ();

        var filename = "Screenshot";
        var message = string.Format("I scored {0} points in #ClimbingBlock! Can you beat it? {1}",
            GameManager.Instance.CurrentScore, "http://share.example/climbingblock");
        MobileNativeShare.ShareScreenshot(filename, message, string.Empty, "http://share.example/climbingblock");
    }
    #endif
}
