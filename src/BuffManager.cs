using UnityEngine;
using System.Collections.Generic;

public class BuffManager : MonoBehaviour {
	//buff列表容器
	private List<Buff> buffs = new List<Buff>();
	//单例
	public static BuffManager instance;
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		// A copy is iterated because buffs that stop being alive are removed inside the loop.
		var buffArray = buffs.ToArray();
		foreach(var buff in buffArray)
		{
			buff.Update();
			//buff不存活了
			if(!buff.isALive)
			{
				buffs.Remove(buff);
				// The buff is removed from the list before Exit runs its cleanup.
				buff.Exit();
			}
		}
	}
	
	/// <summary>
	/// 把buff添加到list
	/// 如果存在同类buff,只需给已经存在的buff补充持续时间
	/// 不存在则创建buff后添加到list
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="duration">Duration.</param>
	public void AddBuff(int id, float duration)
	{
		for(int i =0; i<buffs.Count; i++)
		{
			// A living buff with the same id is extended instead of a second one being added;
			// a dying one exits now, so its later exit cannot undo the new instance.
			if(buffs[i].id == id && buffs[i].isALive)
			{
				buffs[i].SupplementBuff(duration);
				return;
			}
		}
		var dying = buffs.Find(b => b.id == id && !b.isALive);
		if(null != dying)
		{
			buffs.Remove(dying);
			dying.Exit();
		}
		
		var buff = BuffFactory.CreateBuff(id, duration);
		buffs.Add(buff);

		// Enter runs after the buff is in the list, so it is updated from the next frame.
		buff.Enter();
	}
	
	void OnEnable()
	{
		EventManager.defaultInstance.AddObserver(EventName.BATTLE_LOST, OnBattleLostEvent);
		EventManager.defaultInstance.AddObserver(EventName.SCORE_CHANGED, OnScroeChangedEvent);
	}
	
	void OnDisable()
	{
		EventManager.defaultInstance.RemoveObserversWithTarget(this);
	}

	
	void OnBattleLostEvent(object sender, EventName name, IEvent e)
	{
		var buffList = buffs.ToArray();
		for(int i = 0; i < buffList.Length; i++)
		{
			// Die then Exit at once, so every buff's exit cleanup runs on loss without waiting for
			// Update.
			buffList[i].Die();
			//立即退出buff
			buffList[i].Exit();
		}
		
		buffs = new List<Buff>();
	}
	
	void OnScroeChangedEvent(object sender, EventName name, IEvent e)
	{
		var scoreCount =  (e as ScroeChangedEvent).scoreCount;
		// This fires one score before the colour-change score; with CHANGE_EACH_COUNT 10 the relax
		// buff starts at counts 9, 19, 29 and so on.
		if(scoreCount % cs.CHANGE_EACH_COUNT == cs.CHANGE_EACH_COUNT - 1)
		{	
			//每轮变色的前一分时
			AddBuff((int)BuffType.Relax, cs.RELAX_TIME);
		}
	}
}
