using UnityEngine;

/// <summary>
/// The player's stored record, kept with PlayerPrefs.
/// </summary>
public static class PlayerProfile
{
    public static int maxScore
    {
        get { return PlayerPrefs.GetInt("maxScore", 0); }
        set { PlayerPrefs.SetInt("maxScore", value); }
    }

    public static int playedTimes
    {
        get { return PlayerPrefs.GetInt("playedTimes", 0); }
        set { PlayerPrefs.SetInt("playedTimes", value); }
    }

    public static int rushChance
    {
        get { return PlayerPrefs.GetInt("rushChance", 0); }
        set { PlayerPrefs.SetInt("rushChance", value); }
    }

    public static int lastScore
    {
        get { return PlayerPrefs.GetInt("lastScore", 0); }
        set { PlayerPrefs.SetInt("lastScore", value); }
    }

    /// <summary>
    /// True until the tutorial is done.
    /// </summary>
    public static bool needTutorial
    {
        get { return PlayerPrefs.GetInt("needTutorial", 1) == 1; }
        set { PlayerPrefs.SetInt("needTutorial", value ? 1 : 0); }
    }

    public static bool isNewRecord { private set; get; }

    private static int _score;
    /// <summary>
    /// Set at the end of a run; also keeps it as the last score, and as the best when it beats it.
    /// </summary>
    public static int score
    {
        set
        {
            _score = value;
            lastScore = value;
            isNewRecord = value > maxScore;
            if (isNewRecord)
            {
                maxScore = value;
                EventManager.defaultInstance.Send(null, EventName.NEW_BEST_SCORE, new NewBestScoreEvent(value));
            }
        }
        get { return _score; }
    }
}
