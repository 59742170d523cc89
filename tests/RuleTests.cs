/*
 * Exercises the game's rules by running play through the GameTest helpers (StartRun, Launch,
 * FlyTo, Fly, Frames) and then checking battle state, score, the buff flags on cs and the log text
 * in output. Buffs are granted directly through BuffManager.instance, and game events are sent by
 * hand through EventManager. The last test uses its own EventManager and a small Listener to pin
 * down how observers added or removed during a send are treated.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that play rests on: plate judgement, the video-ad threshold, buffs and events.
public class RuleTests : GameTest
{
    [Fact]
    public void AShieldAbsorbsOneWallHitThenTheNextEndsTheRun()
    {
        StartRun();
        FlyTo(2);
        BuffManager.instance.AddBuff((int)BuffType.Shield, 100);
        FlyTo(3, 1, -1);
        Assert.Equal(Battle.BattleState.Playing, Battle.instance.state);
        // The shield was spent on that hit, so the count is back to zero.
        Assert.Equal(0, cs.shieldCount);

        // With no shield left, the next wall hit loses, and the score stops at 4.
        FlyTo(100, 1, -1);
        Assert.Equal(Battle.BattleState.Lost, Battle.instance.state);
        Assert.Equal(4, Battle.instance.score);
    }

    [Fact]
    public void ARushGoesThroughWallsWithoutSpendingTheShield()
    {
        StartRun();
        FlyTo(2);
        BuffManager.instance.AddBuff((int)BuffType.Shield, 100);
        BuffManager.instance.AddBuff((int)BuffType.Rush, 3);
        FlyTo(4, 1, -1);

        Assert.Equal(Battle.BattleState.Playing, Battle.instance.state);
        // Rush took the walls, so the shield was never used.
        Assert.Equal(1, cs.shieldCount);
        Assert.Equal("fragmentation_rush", PathologicalGames.PoolManager.Pools["battle"].transform.Find("impact_fx").GetComponent<Animator>().state);
    }

    [Fact]
    public void RelaxedPlatesNeitherScoreNorEndTheRun()
    {
        StartRun();
        BuffManager.instance.AddBuff((int)BuffType.Relax, 100);
        FlyTo(9);
        // While relaxed, 300 more units of flight neither add to the score of 9 nor lose.
        Fly(300, 1, -1);

        Assert.Equal(Battle.BattleState.Playing, Battle.instance.state);
        Assert.Equal(9, Battle.instance.score);
    }

    [Fact]
    public void TheVideoAdWaitsForFortyPercentOfTheBest()
    {
        // 40% of a best of 50 is 20, so the ad is not requested at 19 but is at 20.
        PlayerProfile.maxScore = 50;
        StartRun();
        FlyTo(19);
        Assert.DoesNotContain("Ads:", output.ToString());
        FlyTo(20);
        Assert.Contains("Ads: interstitial video requested", output.ToString());
    }

    [Fact]
    public void AHeldBuffIsExtendedAndExpiresOrEndsOnLoss()
    {
        Launch();
        BuffManager.instance.AddBuff((int)BuffType.DoubleScore, 1);
        Frames(30);
        // A second grant while held extends DoubleScore, so the rate is still 2 after 90 frames
        // and drops to 1 by 130.
        BuffManager.instance.AddBuff((int)BuffType.DoubleScore, 1);
        Frames(60);
        Assert.Equal(2, cs.globleScoreRate);
        Frames(40);
        Assert.Equal(1, cs.globleScoreRate);

        BuffManager.instance.AddBuff((int)BuffType.Shield, 5);
        cs.shieldCount = 0;
        // Granting Shield while it is held sets the count back to 1.
        BuffManager.instance.AddBuff((int)BuffType.Shield, 5);
        Assert.Equal(1, cs.shieldCount);

        BuffManager.instance.AddBuff((int)BuffType.Frozen, 100);
        // Losing clears held buffs: Frozen's rotation rate resets to 1 and the shield to 0.
        EventManager.defaultInstance.Send(null, EventName.BATTLE_LOST, null);
        Assert.Equal(1, cs.globleTurnplateRotationSpeedRate);
        Assert.Equal(0, cs.shieldCount);
    }

    [Fact]
    public void ARushEndsAfterItsCountOfScoresWithExtensionsAdded()
    {
        Launch();
        BuffManager.instance.AddBuff((int)BuffType.Rush, 2.7f);
        BuffManager.instance.AddBuff((int)BuffType.Rush, 2.7f);
        for (int count = 1; count <= 4; count++)
        {
            // Rush must stay on through four score changes and be off after the fourth.
            Assert.True(cs.isRushing);
            EventManager.defaultInstance.Send(null, EventName.SCORE_CHANGED, new ScroeChangedEvent(count, count));
            Frames(1);
        }
        Assert.False(cs.isRushing);
    }

    /// <summary>
    /// Writes its name to a shared log on each event and then runs an optional callback, so a test
    /// can change observers mid-send.
    /// </summary>
    private class Listener
    {
        public List<string> log;
        public string name;
        public System.Action then;

        public void On(object sender, EventName name, IEvent e)
        {
            log.Add(this.name);
            if (then != null) then();
        }
    }

    [Fact]
    public void ObserversRemovedOrAddedDuringASendTakeEffectAtOnceAndNextTime()
    {
        var manager = new EventManager();
        var log = new List<string>();
        var removed = new Listener { log = log, name = "removed" };
        var added = new Listener { log = log, name = "added" };
        var first = new Listener { log = log, name = "first" };
        first.then = () =>
        {
            manager.RemoveObserversWithTarget(removed);
            manager.AddObserver(EventName.BATTLE_LOST, added.On);
        };
        manager.AddObserver(EventName.BATTLE_LOST, first.On);
        manager.AddObserver(EventName.BATTLE_LOST, removed.On);

        // The removal takes effect within this send, but the new observer is first called on the
        // next send.
        manager.Send(null, EventName.BATTLE_LOST, null);
        Assert.Equal(new[] { "first" }, log);
        first.then = null;
        manager.Send(null, EventName.BATTLE_LOST, null);
        Assert.Equal(new[] { "first", "first", "added" }, log);
    }
}
