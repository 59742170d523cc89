// Stand-in for the Umeng share and sign-in SDK: no service is reached. Shares fail without an app
// key or an image file, and otherwise write what would be posted and answer 200.
using System;
using System.Collections.Generic;
using System.IO;

public enum Platform { WEIXIN, WEIXIN_CIRCLE, FACEBOOK, TWITTER, QQ }

public static class UmengSocial
{
    public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);
    public delegate void AuthDelegate(Platform platform, int stCode, string usid, string token);

    private static string appKey, targetUrl, wechatAppId;
    private static Dictionary<Platform, string> contents = new Dictionary<Platform, string>();

    public static void SetAppKey(string key)
    {
        appKey = key;
    }

    public static void SetTargetUrl(string url)
    {
        targetUrl = url;
    }

    public static void SetWechatAppIdAndSecret(string appId, string secret)
    {
        wechatAppId = appId;
    }

    public static void SetPlatformShareContent(Platform platform, string text, string imagePath, string title, string url)
    {
        contents[platform] = string.Format("text \"{0}\", image {1}, title \"{2}\", url {3}", text, imagePath, title, url);
    }

    // The panel shares to the first platform listed.
    public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
    {
        DirectShare(platforms[0], text, imagePath, callback);
    }

    public static void DirectShare(Platform platform, string text, string imagePath, ShareDelegate callback)
    {
        if (string.IsNullOrEmpty(appKey))
        {
            callback(platform, 401, "no app key");
            return;
        }
        if (!File.Exists(imagePath))
        {
            callback(platform, 404, "no image at " + imagePath);
            return;
        }
        string content;
        if (!contents.TryGetValue(platform, out content))
        {
            content = string.Format("text \"{0}\", image {1}, url {2}", text, imagePath, targetUrl);
        }
        string via = platform == Platform.WEIXIN || platform == Platform.WEIXIN_CIRCLE ? " (app " + wechatAppId + ")" : "";
        Console.WriteLine("UmengSocial: share to " + platform + via + ": " + content);
        callback(platform, 200, null);
    }

    public static void Authorize(Platform platform, AuthDelegate callback)
    {
        if (string.IsNullOrEmpty(appKey))
        {
            callback(platform, 401, null, null);
            return;
        }
        callback(platform, 200, platform + "-" + appKey, "token-" + appKey + "-" + platform);
    }
}
