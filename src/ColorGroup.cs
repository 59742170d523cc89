using UnityEngine;

/// <summary>
/// One palette of the scene and the screens.
/// </summary>
[System.Serializable]
public class ColorGroup
{
    public Color fog;
    public Color ambient;
    public Color pointLight;
    public Color FXAlbedo;
    public Color FX2Albedo;
    public Color FXEmission;
    public Color FX2Emission;
    public Color lineAlbedo;
    public Color lineEmission;
    public Color haloAlbedo;
    public Color textMain;
    public Color textRed;
    public Color textBlue;
}
