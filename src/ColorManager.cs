using UnityEngine;
/// <summary>
/// 颜色管理组件.管理场景的颜色renderSettings.fogColor.
/// </summary>
public class ColorManager : MonoBehaviour {
	//目标颜色组
	public ColorGroup newColorGroup{get;private set;}
	//点光光线颜色.璀璨明星颜色
	public Light pointLight;
	//璀璨颜色1
	public GameObject shootingStar;
	//璀璨颜色2
	public GameObject shootingStarCube;
	
	//自身单例
	public static ColorManager instance;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		//赋值自身
		instance = this;
		//添加分数改变事件
		EventManager.defaultInstance.AddObserver(EventName.SCORE_CHANGED, OnScroeChangedEvent);
		//保持切换颜色
		newColorGroup = GetNewColorGroup();
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy () {
		EventManager.defaultInstance.RemoveObserversWithTarget(this);
	}
	
	/// <summary>
	/// 每帧在平滑过渡背景和光的颜色调整.
	/// </summary>
	void Update () {
		//切换颜色的组件
		if(null != newColorGroup)
		{
			//雾的颜色混合
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, newColorGroup.fog, Time.deltaTime);
			
			//环境light
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, newColorGroup.ambient, Time.deltaTime);
			//点光
			pointLight.color = Color.Lerp(pointLight.color, newColorGroup.pointLight, Time.deltaTime);
			
			//璀璨颜色1
			var fxMaterial1 = shootingStar.GetComponent<Renderer>().material;
			fxMaterial1.SetColor("_Color", Color.Lerp(fxMaterial1.GetColor("_Color"), newColorGroup.FXAlbedo, Time.deltaTime));
			//璀璨颜色2
			var fxMaterial2 = shootingStarCube.GetComponent<Renderer>().material;
			fxMaterial2.SetColor("_Color", Color.Lerp(fxMaterial2.GetColor("_Color"), newColorGroup.FX2Albedo, Time.deltaTime));
			
			//璀璨颜色1
			fxMaterial1.SetColor("_EmissionColor", Color.Lerp(fxMaterial1.GetColor("_EmissionColor"), newColorGroup.FXEmission, Time.deltaTime));
			//璀璨颜色2
			fxMaterial2.SetColor("_EmissionColor", Color.Lerp(fxMaterial2.GetColor("_EmissionColor"), newColorGroup.FX2Emission, Time.deltaTime));	
		}		
	}
	
	/// <summary>
	/// 游戏成绩改变，对颜色进行切换.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="name">Name.</param>
	/// <param name="e">E.</param>
	void OnScroeChangedEvent(object sender, EventName name, IEvent e)
	{
		//每隔固定分数进行颜色变化
		if((e as ScroeChangedEvent).scoreCount % cs.CHANGE_EACH_COUNT == 0)
		{	
			//颜色组配置文件的颜色数目，随机生产一个颜色
			newColorGroup = GetNewColorGroup(); 
		}
	}
	
	/// <summary>
	/// 获取新的颜色配置，用于切换场景颜色
	/// </summary>
	/// <returns>The new color group.</returns>
	private ColorGroup GetNewColorGroup()
	{
		// Starts from the current group so the loop runs until a different group is drawn.
		var newColorGroup = this.newColorGroup;
		
		//保证回去的颜色是不一样的
		while(newColorGroup == this.newColorGroup)
		{
			int randomIndex = cs.random.Next(0, ColorConfig.GetInstance().colorGroups.Length);
			newColorGroup =	ColorConfig.GetInstance().colorGroups[randomIndex];
		}
		
		return newColorGroup;
	}
}
