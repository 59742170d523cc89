/// <summary>
/// The ad platforms; AdHelper passes AdNetwork to AdConfig to look up unit ids.
/// </summary>
public enum AdPlatform
{
    AdNetwork,
}
