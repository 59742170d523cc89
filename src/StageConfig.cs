using UnityEngine;

/// <summary>
/// Plate names and rotation speeds by plate index; the stage at index 0 is the first-plate pool.
/// </summary>
public class StageConfig : ScriptableObject
{
    public StageData[] stages;

    private static StageData GetStageData(int index)
    {
        StageData[] stages = Resources.Load<StageConfig>("Config/StageConfig").stages;
        int i = stages.Length - 1;
        while (i > 0 && stages[i].startIndex > index)
        {
            i--;
        }
        return stages[i];
    }

    public static string[] GetTurnplates(int index)
    {
        return GetStageData(index).turnplates;
    }

    /// <summary>
    /// The stage of the plate that the battle lays next.
    /// </summary>
    public static StageData GetStageData()
    {
        return GetStageData(Battle.instance.allTurnplateCount);
    }
}
