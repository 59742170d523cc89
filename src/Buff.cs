/*
 * A timed effect with an id and a remaining time. It moves from Idle to Playing on Enter, and to
 * Dying when Update counts the remaining time down to zero or Die is called. It reaches Dead on
 * Exit. Subclasses hook OnEnter, OnExit, Update and SupplementBuff.
 */
using UnityEngine;
/// <summary>
/// buff无限制，那么有些buff会造成游戏太简单，导致玩家过早丢失兴趣
/// buff的id不能随便写，按需求去通过枚举分配
/// </summary>
public class Buff {
	//buff的id
	public int id { get; private set;}
	//剩余时间
	public float remainTime { get; protected set;}
	//持续时间
	public float duration  { get; private set;}
	//buff的状态State
	public EntityState state { get; private set;}	
	public Buff(int id, float duration)
	{
		this.id = id;
		this.duration = duration;
		this.remainTime = duration;
		this.state = EntityState.Idle;
	}
	/// <summary>
	/// 补充装备的持续时间
	/// </summary>
	/// <param name="duration">Duration.</param>
	public virtual void SupplementBuff(float duration)
	{
		SupplementRemainTime(duration);
	}
	/// <summary>
	/// 补充装备的持续时间.
	/// </summary>
	/// <param name="duration">Duration.</param>
	public void SupplementRemainTime(float duration)
	{
		this.remainTime += duration;
	}
	
	public void Enter()
	{
		state = EntityState.Playing;
		OnEnter();
	}
	
	public virtual void OnEnter()
	{}
	
	public void Die()
	{
		state = EntityState.Dying;
	}	
	
	public void Exit()
	{
		state = EntityState.Dead;
		OnExit();
	}	
	
	public virtual void OnExit()
	{}
	
	public virtual void Update()
	{
		remainTime -= Time.deltaTime;	
		
		if(remainTime <= 0)
		{
			Die();
		}
	}
	
	public virtual bool isALive
	{
		get 
		{
			// Both Dying and Dead count as not alive, so a buff is treated as gone as soon as Die
			// runs, before Exit.
			return state != EntityState.Dying && state != EntityState.Dead;
		}
	}		
	
}
