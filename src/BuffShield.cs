/*
 * Gives one shield while the buff lasts and clears it to 0 on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffShield : Buff {

    public BuffShield(int id, float duration) : base(id, duration)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        cs.shieldCount = 1;
    }

    public override void SupplementBuff(float duration)
    {
        base.SupplementBuff(duration);
        // Renewing the buff sets the count back to 1 instead of adding one.
        cs.shieldCount = 1;
    }

    public override void OnExit()
    {
        base.OnExit();
        cs.shieldCount = 0;
    }
}
