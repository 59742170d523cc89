/*
 * Shows one number on a main text mesh and on red and blue copies of panelMain, tinting each copy
 * every frame with its own colour from ColorManager's current group.
 */
using UnityEngine;
/// <summary>
/// 转盘上的数字
/// </summary>
public class TurnplateText : MonoBehaviour {

	public GameObject panelMain;
	public GameObject panelRed;
	public GameObject panelBlue;
	
	private GameObject panelRedClone;
	private GameObject panelBlueClone;
	
	public TextMesh txtIndex;
	
	private TextMesh txtIndexRed;
	private TextMesh txtIndexBlue;
	
	/// <summary>
	/// Must be set before Start runs; Start copies it to all three meshes once, and later changes
	/// are not shown.
	/// </summary>
	public string text
	{
		get;
		set;
	}

	void Start () {
		GameObject go = Instantiate(panelMain.gameObject) as GameObject;
		go.transform.SetParent(panelRed.transform, false);
		panelRedClone = go;
		
		go = Instantiate(panelMain.gameObject) as GameObject;
		go.transform.SetParent(panelBlue.transform, false);
		panelBlueClone = go;
		
		// Each clone needs a child named txtIndex holding a TextMesh.
		txtIndexRed = panelRedClone.transform.Find ("txtIndex").GetComponent<TextMesh>();
		txtIndexBlue = panelBlueClone.transform.Find ("txtIndex").GetComponent<TextMesh>();
		
		//设置数字
		txtIndex.text = text;
		txtIndexRed.text = text;
		txtIndexBlue.text = text;
	}

	private void SetAllChildrenColor(GameObject parent, Color color)
	{
		//一定要这样改变颜色，因为存在二级页面
		var texts = parent.GetComponentsInChildren<TextMesh>();
		for(int i = 0; i< texts.Length; i++)
		{
			var text = texts[i];
			// Alpha is kept from each mesh, and only RGB follows the group colour.
			text.color =  new Color(color.r, color.g, color.b, text.color.a);
		}
	}
	
	void Update () {
		
		if(null != ColorManager.instance && null != ColorManager.instance.newColorGroup)
		{
			SetAllChildrenColor(panelBlueClone, ColorManager.instance.newColorGroup.textBlue);
			SetAllChildrenColor(panelRedClone, ColorManager.instance.newColorGroup.textRed);
			SetAllChildrenColor(panelMain, ColorManager.instance.newColorGroup.textMain);
		}
	}
}
