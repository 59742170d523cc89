/// <summary>
/// One entry of the string table.
/// </summary>
[System.Serializable]
public class StringConfig
{
    public int id;
    public string text;
}
