/// <summary>
/// Tuning constants and the run's global state. The camera's z grows as it flies, so the speeds are
/// negative.
/// </summary>
public static class cs
{
    public const float DEFAULT_MOVE_SPEED = -10f;
    public const float MOVE_SPEED_DELTA = -0.2f;
    public const float MOVE_SPEED_MAX = -30f;
    public const int TURNPLATE_COUNT = 10;
    public const float TURNPLATE_DELTA_Z = 5f;
    // The first plate stands where the camera starts, so passing it gives the run's score 0.
    public const float TURNPLATE_START_Z = 0f;
    public const float HALO_DELTA = 0.1f;
    public const int RESTART_TURNPLATE_COUNT = 10;
    public const float RESTART_DISTANCE_TO_0 = 0.5f;
    public const float FX_OFFSET_Z = 1f;
    public const float FX_RUSH_OFFSET_Z = 3f;
    public const int LINE_COUNT = 8;
    public const float RADIUS = 4f;
    public const float DEFAULT_LINE_ROTATION_SPEED = 30f;
    public const int TUBE_COUNT = 10;
    public const float TUBE_DELTA_Z = 10f;
    public const float DEFAULT_TUBE_ROTATION_SPEED = 20f;
    public const int CHANGE_EACH_COUNT = 10;
    public const float RELAX_TIME = 3f;
    public const float tutorialMaxDistance = 0.5f;
    public const string url = "https://example.com/example-game";

    public static bool itemEnable = true;
    public static bool turnplateTextEnable = true;

    public static int globleScoreRate = 1;
    public static float globleMoveSpeedRate = 1;
    public static float globleTurnplateRotationSpeedRate = 1;
    public static bool isRushing;
    public static bool isRelaxing;
    public static int shieldCount;
    public static System.Random random = new System.Random();
}
