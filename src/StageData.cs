/// <summary>
/// A stage: from plate index startIndex on, plates are drawn from turnplates and turn at a speed
/// between rotationSpeedMin and rotationSpeedMax.
/// </summary>
[System.Serializable]
public class StageData
{
    public int startIndex;
    public string[] turnplates;
    public float rotationSpeedMin;
    public float rotationSpeedMax;
}
