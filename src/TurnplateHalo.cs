/*
 * Each frame moves the halo material's _Color a Time.deltaTime fraction toward the current colour
 * group's haloAlbedo, doing nothing until ColorManager has a group.
 */
using UnityEngine;
/// <summary>
/// 隧道的光轨颜色切换
/// </summary>
public class TurnplateHalo : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		//光轨的颜色混合
		if(null != ColorManager.instance && null != ColorManager.instance.newColorGroup)
		{
			var targetColor = ColorManager.instance.newColorGroup.haloAlbedo;
			
			var haloMaterial = GetComponent<Renderer>().material;
			//用Lerp实现平滑改变
			haloMaterial.SetColor("_Color", Color.Lerp(haloMaterial.GetColor("_Color"), targetColor, Time.deltaTime));
		}
	}
}
