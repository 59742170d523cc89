/// <summary>
/// The kinds of ad; AdHelper only ever requests InterstitialVideo.
/// </summary>
public enum AdType
{
    Banner,
    InterstitialNormal,
    InterstitialVideo,
}
