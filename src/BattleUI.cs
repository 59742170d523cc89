/*
 * Shows the running score and the best score, mirrored onto tinted red and blue copies of the main
 * panel. Start fills the main labels, then clones panelMain under each colour panel and caches the
 * clones' score labels. SetScore and SetBestScore write the main label first and copy its text to
 * whichever copies exist. Update retints the copies from ColorManager's current colour group each
 * frame. Score events drive the text until a lost battle shows the final score and closes the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUI : BaseUI {
	//标题
	public Text txtScoreTitle;
	public Text txtScore;
	private Text txtScoreRed;
	private Text txtScoreBlue;
	
	public Text txtBestTitle;
	public Text txtBest;
	private Text txtBestRed;
	private Text txtBestBlue;
	
	//主面板
	public GameObject panelMain;
	public GameObject panelRed;
	public GameObject panelBlue;

	private GameObject panelRedClone;
	private GameObject panelBlueClone;
	
	private int bestScore;
	
	void Start () {
		
		EventManager.defaultInstance.AddObserver(EventName.SCORE_CHANGED, OnScoreChangedEvent);
		EventManager.defaultInstance.AddObserver(EventName.NEW_BEST_SCORE, OnNewBestScoreEvent);
		EventManager.defaultInstance.AddObserver(EventName.BATTLE_LOST, OnBattleLostEvent);
		
		//设置UI文字内容
		txtScoreTitle.text = Strings.Get(10202);
		txtBestTitle.text = Strings.Get(10203);
		
		SetSpeed(Battle.instance.moveSpeed);
		
		//刚开始对分数进行赋值，目的是这两个文字要出现
		SetScore(0);
		SetBestScore(PlayerProfile.maxScore);
		
		// The clones are made after the main labels are set, so they start with the same titles
		// and numbers as the main panel.
		if(null != panelRed)
		{
			var go = Instantiate(panelMain.gameObject) as GameObject;
			go.transform.SetParent(panelRed.transform, false);
			panelRedClone = go;
			// The clone must have panelScore/txtScore and panelBest/txtBest children, or this line
			// throws.
			txtScoreRed = panelRedClone.transform.FindChild("panelScore/txtScore").GetComponent<UnityEngine.UI.Text>();
			txtBestRed = panelRedClone.transform.FindChild("panelBest/txtBest").GetComponent<UnityEngine.UI.Text>();
		}
		
		if(null != panelBlue)
		{
			var go = Instantiate(panelMain.gameObject) as GameObject;
			go.transform.SetParent(panelBlue.transform, false);
			panelBlueClone = go;
			txtScoreBlue = panelBlueClone.transform.FindChild("panelScore/txtScore").GetComponent<UnityEngine.UI.Text>();
			txtBestBlue = panelBlueClone.transform.FindChild("panelBest/txtBest").GetComponent<UnityEngine.UI.Text>();
		}
	}
	/// <summary>
	/// Sets the color of all children.
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="color">Color.</param>
	private void SetAllChildrenColor(GameObject parent, Color color)
	{
		var images = parent.GetComponentsInChildren<Image>();
		
		for(int i = 0; i< images.Length; i++)
		{
			var image = images[i];
			// Only RGB is taken from the group colour; each element keeps its own alpha, so faded
			// parts stay faded.
			image.color =  new Color(color.r, color.g,color.b,image.color.a);
		}
		
		var texts = parent.GetComponentsInChildren<Text>();
		for(int i = 0; i< texts.Length; i++)
		{
			var text = texts[i];
			text.color =  new Color(color.r, color.g, color.b, text.color.a);
		}
	}
	
	void OnDisable () {
		EventManager.defaultInstance.RemoveObserversWithTarget(this);
		
	}

	void Update () {
		
		if(null != ColorManager.instance && null != ColorManager.instance.newColorGroup)
		{
			if(null != panelBlueClone)
			{
				SetAllChildrenColor(panelBlueClone, ColorManager.instance.newColorGroup.textBlue);
			}
			if(null != panelRedClone)
			{
				SetAllChildrenColor(panelRedClone, ColorManager.instance.newColorGroup.textRed);
			}
		}
		
		SetSpeed(Battle.instance.moveSpeed);
	}

	void SetScore(int score)
	{
		txtScore.text = string.Format("{0}", score);
		//设置纹理分数
		if(null != txtScoreRed)
		{
			txtScoreRed.text = txtScore.text;
		}
		if(null != txtScoreBlue)
		{
			txtScoreBlue.text = txtScore.text;
		}
		
		// The best label follows the score once it is passed: with a best of 12, a score of 13
		// makes both labels read 13.
		if(score > bestScore)
		{
			SetBestScore(score);
		}
	}

	void SetBestScore(int score)
	{
		txtBest.text = string.Format("{0}", score);
		if(null != txtBestRed)
		{
			txtBestRed.text = txtBest.text;
		}
		
		if(null != txtBestBlue)
		{
			txtBestBlue.text = txtBest.text;
		}	
		
		bestScore = score;
	}
	
	void SetSpeed(float speed){}
	
	private void OnScoreChangedEvent (object sender, EventName name, IEvent e)
	{
		// The event must be a ScroeChangedEvent; with any other type the as-cast yields null and
		// reading score throws.
		SetScore((e as ScroeChangedEvent).score);
	}
	
	private void OnNewBestScoreEvent (object sender, EventName name, IEvent e)
	{
		SetBestScore((e as NewBestScoreEvent).score);
	}
	
	private void OnBattleLostEvent (object sender, EventName name, IEvent e)
	{
		SetScore(Battle.instance.score);
		
		Close();
	}
}
