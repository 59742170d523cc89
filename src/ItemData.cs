/// <summary>
/// An item that a plate may carry: the buff it gives and how long (a rush: how many scores).
/// </summary>
[System.Serializable]
public class ItemData
{
    public BuffType buffType;
    public float duration;
}
