/*
 * A rush buff measured in score changes rather than seconds. The duration is truncated to a count,
 * each SCORE_CHANGED event while alive takes one off, and at zero the buff dies. Entering raises
 * the global speed rate to 2, sets the camera animator's rush flag and sends RUSH_BEGAN; exiting
 * undoes these and sends RUSH_ENDED.
 */
using UnityEngine;
/// <summary>
/// Buff rush.冲刺
/// </summary>
public class BuffRush : Buff {

	private int remainCount;
	
	public BuffRush(int id, float duration):base(id, duration)
	{
		remainCount = (int)duration;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		
		cs.isRushing = true;
		cs.globleMoveSpeedRate = 2f;
		
		//设置蓝图和同步玩家飞机的状态(前后摇摆/正常方向)
		Camera.main.GetComponent<Animator>().SetBool("rush", true);
		
		//目的，在停止冲刺是，状态切换会自然过渡
		EventManager.defaultInstance.Send (this, EventName.RUSH_BEGAN, null);
		
		EventManager.defaultInstance.AddObserver(EventName.SCORE_CHANGED, OnScoreChangedEvent);
	}
	
	/// <summary>
	/// Left empty so the time-based countdown in Buff never kills a rush.
	/// </summary>
	public override void Update(){}	
	
	public override void SupplementBuff (float duration)
	{
		base.SupplementBuff (duration);
		
		remainCount += (int)duration;
	}	

	
	public override void OnExit()
	{
		base.OnExit();
		
		cs.isRushing = false;
		cs.globleMoveSpeedRate = 1f;
		
		//设置蓝图和同步玩家飞机的状态(前后摇摆/正常方向)
		Camera.main.GetComponent<Animator>().SetBool("rush", false);
		
		EventManager.defaultInstance.Send (this, EventName.RUSH_ENDED, null);
		
		EventManager.defaultInstance.RemoveObserversWithTarget(this);
	}
	
	/// <summary>
	/// 分数改变，目的用于扣除冲刺时间
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="name">Name.</param>
	/// <param name="e">E.</param>
	private void OnScoreChangedEvent (object sender, EventName name, IEvent e)
	{
		if(!isALive)
		{
			return;
		}
		
		//分数变，扣除冲刺时间
		remainCount -- ;
		if(remainCount <= 0)
		{
			Die();
		}
	}
}
