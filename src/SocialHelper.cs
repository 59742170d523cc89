/*
 * Sets the Umeng app key and the target link once in Start. OpenShareUI then captures a screenshot
 * and builds a localized title and score text, assigns content to each platform, and opens the
 * share panel with a logging callback.
 */
using UnityEngine;


public static class SocialHelper
{

	public static void Start()
	{
		UmengSocial.SetAppKey("YOUR_UMENG_APP_KEY");
		UmengSocial.SetTargetUrl(cs.url);

	}

	public static void OpenShareUI()
	{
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

		Application.CaptureScreenshot("Sceenshot.png");
		string imagePath = Application.persistentDataPath + "/Sceenshot.png";




		string title = Strings.Get(Strings.Common.SHARE_TITLE);

		// Both texts are formatted from string keys with the current score; only the second also
		// embeds the link.
		string contentWithoutUrl = Strings.Get(Strings.Common.SHARE_TEXT, PlayerProfile.score);
		string contentWithUrl = Strings.Get(Strings.Common.SHARE_DESC, PlayerProfile.score, cs.url);


		// Facebook and Twitter get the text with the link, while WeChat and its circle get the
		// link-free text; the circle entry also uses that text as its title.
		UmengSocial.SetPlatformShareContent(Platform.FACEBOOK, contentWithUrl, imagePath, title, cs.url);

		UmengSocial.SetPlatformShareContent(Platform.TWITTER, contentWithUrl, imagePath, title, cs.url);

		UmengSocial.SetPlatformShareContent(Platform.WEIXIN, contentWithoutUrl, imagePath, title, cs.url);
		UmengSocial.SetPlatformShareContent(Platform.WEIXIN_CIRCLE, contentWithoutUrl, imagePath, contentWithoutUrl, cs.url);



		UmengSocial.OpenShareWithImagePath(platforms, contentWithoutUrl, imagePath, sDelegate);






	}

}
