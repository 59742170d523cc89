/*
 * Raises the shared relaxing flag for as long as the buff lasts and clears it on exit; Update adds
 * nothing beyond the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffRelax : Buff
{

    public BuffRelax(int id, float duration) : base(id, duration)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        cs.isRelaxing = true;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnExit()
    {
        base.OnExit();

        cs.isRelaxing = false;
    }
}
