// Stand-in for the ad network: takes an ad unit id, writes that an interstitial video was
// requested, and shows no ad.
using System;

namespace Ads
{
    public static class AdNetwork
    {
        public static void RequestInterstitialVideo(string adUnitId)
        {
            Console.WriteLine("Ads: interstitial video requested for " + adUnitId);
        }
    }
}
