using UnityEngine;

public class FX : MonoBehaviour {

	/// <summary>
	/// Observers are added on enable and removed on disable, so a disabled object gets no rush
	/// events.
	/// </summary>
	void OnEnable () 
	{
		//冲刺开始
		EventManager.defaultInstance.AddObserver(EventName.RUSH_BEGAN, OnRushBeganEvent);
		//冲刺结束
		EventManager.defaultInstance.AddObserver(EventName.RUSH_ENDED, OnRushEndedEvent);
	}
	
	void OnDisable()
	{
		EventManager.defaultInstance.RemoveObserversWithTarget(this);			
	}
	
	/// <summary>
	/// 冲刺开始，切换发光球为冲刺状态
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="name">Name.</param>
	/// <param name="e">E.</param>
	void OnRushBeganEvent(object sender, EventName name, IEvent e)
	{
		// The animator bool is set, so the rush and normal states blend through the controller's
		// transitions.
		gameObject.GetComponent<Animator>().SetBool("rush", true);
	}
	
	/// <summary>
	/// 冲刺结束，切换发光球回到非冲刺状态
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="name">Name.</param>
	/// <param name="e">E.</param>
	void OnRushEndedEvent(object sender, EventName name, IEvent e)
	{
		gameObject.GetComponent<Animator>().SetBool("rush", false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
