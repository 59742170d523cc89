using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each case starts from an empty scene, a fresh player record and the run's state at rest, and
// reads what the game writes.
public abstract class GameTest : IDisposable
{
    private readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Player.Clear();
        EventManager.defaultInstance = new EventManager();
        cs.globleScoreRate = 1;
        cs.globleMoveSpeedRate = 1;
        cs.globleTurnplateRotationSpeedRate = 1;
        cs.isRushing = cs.isRelaxing = false;
        cs.shieldCount = 0;
        cs.itemEnable = false;
        cs.random = new System.Random(1);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
    }

    // Starts the game as the example does, and runs its first frame.
    protected static void Launch(bool tutorial = false)
    {
        PlayerProfile.needTutorial = tutorial;
        new GameObject("Main").AddComponent<Main>();
        Player.Frame();
    }

    protected static void StartRun()
    {
        Launch();
        Player.Click(UI("BattleStartUI"));
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Player.Frame();
    }

    // Flies with the camera held at (x, y) and each plate's turn undone before every frame, so a
    // half-wall plate is passed above the axis and hit below it.
    protected static void Fly(int frames, float x = 1, float y = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            GameObject.Find("CameraLook").transform.localPosition = new Vector3(x, y, 0);
            foreach (Turnplate plate in Plates()) plate.transform.angle = 0;
            Player.Frame();
        }
    }

    // Flies until the run's score reaches score, or is lost.
    protected static void FlyTo(int score, float x = 1, float y = 1)
    {
        for (int i = 0; i < 3000 && Battle.instance.score < score && Battle.instance.state != Battle.BattleState.Lost; i++) Fly(1, x, y);
    }

    protected static void Crash()
    {
        FlyTo(2);
        FlyTo(100, 1, -1);
        Frames(40);
    }

    protected static Turnplate[] Plates()
    {
        return Player.objects.Select(g => g.GetComponent<Turnplate>()).Where(p => p != null).ToArray();
    }

    protected static float CameraZ()
    {
        return Camera.main.transform.position.z;
    }

    // The newest open screen of that name.
    protected static GameObject UI(string name)
    {
        return GameObject.Find("Canvas").GetComponentsInChildren<BaseUI>().Last(s => s.name == name).gameObject;
    }

    protected static string Text(string screen, string path)
    {
        return UI(screen).transform.Find(path).GetComponent<Text>().text;
    }

    protected static void Click(string screen, string button)
    {
        Player.Click(UI(screen).transform.Find(button).gameObject);
    }
}
