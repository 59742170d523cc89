using UnityEngine;

/// <summary>
/// The items; item i gives buff i. Plates carry one from plate StartCount on, with Probability.
/// </summary>
public class ItemConfig : ScriptableObject
{
    public int startCount;
    public float probability;
    public ItemData[] items;

    private static ItemConfig GetInstance()
    {
        return Resources.Load<ItemConfig>("Config/ItemConfig");
    }

    public static int StartCount
    {
        get { return GetInstance().startCount; }
    }

    public static float Probability
    {
        get { return GetInstance().probability; }
    }

    public static ItemData[] GetAllItemDatas()
    {
        return GetInstance().items;
    }
}
