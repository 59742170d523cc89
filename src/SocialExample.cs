/*
 * Draws three on-screen buttons that drive the UmengSocial plugin, after Start sets the app key
 * once. One button captures a screenshot and opens a share panel for four platforms. Another runs
 * QQ authorization. The third shares the screenshot straight to QQ. Every callback only logs,
 * treating status code 200 as success and any other code as failure.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SocialExample : MonoBehaviour
{

    public Texture2D texture;
    // Use this for initialization
    void Start()
    {
        UmengSocial.SetAppKey("YOUR_UMENG_APP_KEY");
      
    }

    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only in the event pass
    /// where the click lands, so each block runs once per click.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 500, 100), "打开分享面板"))
        {

            // Only these four platforms appear in the share panel.
            Platform[] platforms = new Platform[] { Platform.WEIXIN, Platform.WEIXIN_CIRCLE, Platform.FACEBOOK, Platform.TWITTER };

            UmengSocial.SetWechatAppIdAndSecret("YOUR_WECHAT_APP_ID", "YOUR_WECHAT_APP_SECRET");


            UmengSocial.ShareDelegate sDelegate = delegate(Platform platform, int stCode, string errorMsg)
            {
                if (stCode == 200)
                {
                    Debug.Log("分享成功");
                }
                else {
                    Debug.Log("分享失败" + errorMsg);
                }
            };

            // Each click saves the capture under the same name and overwrites the last one; the
            // path passed below joins persistentDataPath with that name.
            Application.CaptureScreenshot("Sceenshot.png");

            UmengSocial.OpenShareWithImagePath(platforms, "HelloWorld", Application.persistentDataPath + "/Sceenshot.png", sDelegate);
        

        }

        if (GUI.Button(new Rect(150, 300, 500, 100), "授权"))
        {
            UmengSocial.Authorize(Platform.QQ, delegate(Platform platform, int stCode, string usid, string token)
            {
                if (stCode == 200)
                {
                    Debug.Log("授权成功usid:" + usid + "token:" + token);
                }
                else {
                    Debug.Log("授权失败");
                
                }
            
            });
        }

        if (GUI.Button(new Rect(150, 500, 500, 100), "直接分享")) {
            
                
            UmengSocial.ShareDelegate sDelegate = delegate(Platform platform, int stCode, string errorMsg)
            {
                if (stCode == 200)
                {
                    Debug.Log("直接分享");
                }
                else
                {
                    Debug.Log("直接分享" + errorMsg);
                }
            };

            Application.CaptureScreenshot("Sceenshot.png");

            UmengSocial.DirectShare(Platform.QQ, "Hello World", Application.persistentDataPath + "/Sceenshot.png", sDelegate);
        
        
        }

    }

}
