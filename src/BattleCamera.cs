/*
 * Moves the main camera along z to follow the current Battle: forward at the battle's speed while
 * Playing, and easing back to a target while Restarting. It listens for battle events to switch
 * battles, play the loss effect and set the restart target, and it answers with
 * BATTLE_CAMERA_RESTART_FINISHED.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class BattleCamera : MonoBehaviour
{
    public GameObject fxBattleLost;

    private Vector3 targetPosition;
    private Battle _battle;
    public Battle battle
    {
        private set
        {
            _battle = value;
        }
        get
        {
            return _battle;
        }
    }
    void Start()
    {
        battle = Battle.instance;

        EventManager.defaultInstance.AddObserver(EventName.BATTLE_BEGAN, OnBattleBeganEvent);
        EventManager.defaultInstance.AddObserver(EventName.BATTLE_LOST, OnBattleLostEvent);
        EventManager.defaultInstance.AddObserver(EventName.BATTLE_RESTART_BEGAN, OnBattleRestartBeganEvent);
    }

    /// <summary>
    /// A new Battle announces itself from its Start. If a battle is still held, the exit flag set
    /// on loss is cleared, and in either case the sender becomes the battle that is followed.
    /// </summary>
    private void OnBattleBeganEvent(object sender, EventName name, IEvent e)
    {
        if (null != battle)
        {
            Camera.main.GetComponent<Animator>().SetBool("exit", false);
        }
        battle = sender as Battle;
    }

    private void OnBattleLostEvent(object sender, EventName name, IEvent e)
    {
        Camera.main.GetComponent<Animator>().SetBool("exit", true);

        var fxTransform = PoolManager.Pools["battle"].Spawn("impact_fx");
        fxTransform.position = Camera.main.transform.position + new Vector3(0, 0, cs.FX_OFFSET_Z);
        StartCoroutine(_DespawnFx(fxTransform));
    }

    private IEnumerator _DespawnFx(Transform fxTranfrom)
    {
        yield return new WaitForSeconds(3f);
        PoolManager.Pools["battle"].Despawn(fxTranfrom);
    }

    private void OnBattleRestartBeganEvent(object sender, EventName name, IEvent e)
    {
        targetPosition = transform.position;
        // The target is RESTART_TURNPLATE_COUNT plate spacings back along z from where the camera
        // stood at the loss.
        targetPosition.z = transform.position.z - cs.RESTART_TURNPLATE_COUNT * cs.TURNPLATE_DELTA_Z;
    }

    void Update()
    {
        if (null == battle)
        {
            return;
        }
        // This frame's distance is speed × time × the global rate; in Ready and Lost the camera
        // stays still.
        float dt = battle.moveSpeed * Time.deltaTime;
        dt *= cs.globleMoveSpeedRate;
        if (battle.state == Battle.BattleState.Playing)
        {
            Vector3 pos = transform.position;
            pos.z -= dt;
            transform.position = pos;
        }
        else if (battle.state == Battle.BattleState.Restart)
        {
            // A Lerp factor of deltaTime × 2.5 closes a fixed share of the remaining gap each
            // frame, about 4% at 60 frames per second, so the motion eases in.
            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 2.5F);
            if (Mathf.Abs(transform.position.z - targetPosition.z) < cs.RESTART_DISTANCE_TO_0)
            {

                // Sent every frame while within range, but the Battle's handler switches to
                // Playing, so this branch stops after the first send.
                EventManager.defaultInstance.Send(this, EventName.BATTLE_CAMERA_RESTART_FINISHED, null);
            }
        }
    }

}
