/*
 * Waits until the camera rig is within cs.tutorialMaxDistance of the Z axis, compared as squared
 * distances. It then clears the tutorial flag, starts the battle, shows BattleUI and closes, and
 * ok prevents repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : BaseUI {
	public Text guideText;
	public Text guideText2;
	bool ok = false;
	
	void Start () 
	{
		if(guideText && guideText2)
		{
			guideText.text = Strings.Get(20001);
			guideText2.text = Strings.Get(20002);
		}
	}
	
	void Update () 
	{
		if(!ok)
		{
			var v = Camera.main.transform.parent.position;
			if(v.x * v.x + v.y * v.y <= cs.tutorialMaxDistance * cs.tutorialMaxDistance)
			{
				ok = true;
				PlayerProfile.needTutorial = false;
				Battle.instance.Play();
				UIManager.ShowUI(UIID.BattleUI);
				Close();
			}
		}
	}
}
