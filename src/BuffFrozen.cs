/*
 * Freezes turnplates while active: the shared rotation rate goes to 0, which Turnplate.Update
 * multiplies into each step, and returns to 1 on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffFrozen : Buff
{
    public BuffFrozen(int id, float duration) : base(id, duration)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        cs.globleTurnplateRotationSpeedRate = 0;
    }

    public override void OnExit()
    {
        base.OnExit();

        cs.globleTurnplateRotationSpeedRate = 1;
    }
}
