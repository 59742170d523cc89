/// <summary>
/// Texts of the string table (Config/Auto/string) by id.
/// </summary>
public static class Strings
{
    public static class Common
    {
        public const int SHARE_TITLE = 30001;
        public const int SHARE_TEXT = 30002;
        public const int SHARE_DESC = 30003;
    }

    public static string Get(int id)
    {
        return Config.String.GetById(id).text;
    }

    /// <summary>
    /// The text with its {0}, {1}… filled in from args.
    /// </summary>
    public static string Get(int id, params object[] args)
    {
        return string.Format(Get(id), args);
    }
}
