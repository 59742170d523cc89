/*
 * Sets the shared score rate to 2 while this buff runs and resets it to 1 when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffDoubleScore : Buff {

    public BuffDoubleScore(int id, float duration) : base(id, duration)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        cs.globleScoreRate = 2;
    }

    public override void OnExit()
    {
        base.OnExit();
        cs.globleScoreRate = 1;
    }
}
