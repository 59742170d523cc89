/*
 * Opens the platform's leaderboard screen through Unity's Social API, using one instance that is
 * created on first use.
 */
using UnityEngine;

public class GameCenterHelper
{
    private static GameCenterHelper instance;

    public static GameCenterHelper GetInstance()
    {
        if (null == instance)
        {
            instance = new GameCenterHelper();
        }
        return instance;
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
