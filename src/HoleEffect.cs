/*
 * Plays the glow animator's rush, normal and impact states when a rush begins, a rush ends or the
 * battle is lost.
 */
using UnityEngine;

public class HoleEffect : MonoBehaviour {
	// Use this for initialization
	void OnEnable () 
	{
		//冲刺开始
		EventManager.defaultInstance.AddObserver(EventName.RUSH_BEGAN, OnRushBeganEvent);
		//冲刺结束
		EventManager.defaultInstance.AddObserver(EventName.RUSH_ENDED, OnRushEndedEvent);
		//游戏结束
		EventManager.defaultInstance.AddObserver(EventName.BATTLE_LOST, OnBattleLostEvent);
	}
	
	void OnDisable()
	{
		// Removing the observers here means a disabled effect no longer reacts; OnEnable adds them
		// back.
		EventManager.defaultInstance.RemoveObserversWithTarget(this);			
	}
	
	void OnRushBeganEvent(object sender, EventName name, IEvent e)
	{
		//状态切换到冲刺，glow球放大动画
		GetComponent<Animator>().Play("rush");
	}
	
	void OnRushEndedEvent(object sender, EventName name, IEvent e)
	{
		//状态切换到正常，glow球缩小动画
		GetComponent<Animator>().Play("normal");
	}
	
	void OnBattleLostEvent(object sender, EventName name, IEvent e)
	{
		//状态切换到撞击动画
		GetComponent<Animator>().Play("impact");
	}
}
