/*
 * Loads the palette asset from Resources/Config/ColorConfig on each GetInstance call.
 */
using UnityEngine;

public class ColorConfig : ScriptableObject
{
    public ColorGroup[] colorGroups;

    public static ColorConfig GetInstance()
    {
        return Resources.Load<ColorConfig>("Config/ColorConfig");
    }
}
