/// <summary>
/// The platforms the game builds for, the editor counted among them.
/// </summary>
public enum OSPlatform
{
    Android,
    Editor,
    Amazon,
    IOS,
}
