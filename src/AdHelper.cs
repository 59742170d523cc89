public static class AdHelper
{
    /// <summary>
    /// Asks the ad network for an interstitial video with the unit id from AdConfig.
    /// </summary>
    public static void RequestInterstitialVideo()
    {
        Ads.AdNetwork.RequestInterstitialVideo(AdConfig.GetAdUnitId(AdPlatform.AdNetwork, AdType.InterstitialVideo));
    }
}
