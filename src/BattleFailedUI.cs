/*
 * Fills in and shows the loss screen from the profile's score and best score, and turns a tap
 * anywhere into a new round. The main panel is cloned once into the red panel and once into the
 * blue panel, and each copy is given its own tint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BattleFailedUI : BaseUI
{
    public GameObject panelMain;
    public GameObject panelRed;
    public GameObject panelBlue;
    public Text txtBestTitle;
    public Text txtBest;
    public Text txtScore;
    public Text txtScoredTips;
    public Text txtTips;
    public Text txtShareGuide;
    public Button btnShare;
    public Button btnGameCenter;
    public Button btnFacebook;
    public Button btnTwitter;

    void Start()
    {
        // The whole panel acts as the retry button.
        UIEventTrigger.Get(this).onClick = OnRetryClicked;
        UIEventTrigger.Get(btnShare).onClick = OnShareClicked;
        UIEventTrigger.Get(btnGameCenter).onClick = OnGameCenterClicked;

        UIEventTrigger.Get(btnFacebook).onClick = OnFacebookClicked;
        UIEventTrigger.Get(btnTwitter).onClick = OnTwitterClicked;


        txtScore.text = string.Format("{0}", PlayerProfile.score);
        txtBestTitle.text = Strings.Get(10002);
        txtBest.text = string.Format("{0}", PlayerProfile.maxScore);
        // The tip text changes when the profile marks a new record.
        txtScoredTips.text = Strings.Get((PlayerProfile.isNewRecord) ? 10004 : 10001);
        
        txtTips.text = Strings.Get(10003);
        txtShareGuide.text = Strings.Get(20003);

        // The clones are made before panelMain is tinted, and tinting a clone recolors all of its
        // children.
        GameObject go = (GameObject)GameObject.Instantiate(panelMain.gameObject);
        go.transform.SetParent(panelRed.transform, false);
        SetAllChildrenColor(go, ColorManager.instance.newColorGroup.textRed);
        go = (GameObject)GameObject.Instantiate(panelMain.gameObject);
        go.transform.SetParent(panelBlue.transform, false);
        SetAllChildrenColor(go, ColorManager.instance.newColorGroup.textBlue);
        SetAllChildrenColor(panelMain, ColorManager.instance.newColorGroup.textMain);
    }
    /// <summary>
    /// The RGB values come from color; images keep their own alpha, while texts are set to half
    /// alpha.
    /// </summary>
    private void SetAllChildrenColor(GameObject parent, Color color)
    {
        Image[] images = parent.GetComponentsInChildren<Image>();
        for (int i = 0; i < images.Length; i++)
        {
            images[i].color = new Color(color.r, color.g, color.b, images[i].color.a);
        }
        Text[] texts = parent.GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = new Color(color.r, color.g, color.b, 0.5f);
        }
    }
    void Update()
    {

    }

    /// <summary>
    /// Clearing the handler first stops a second tap from starting another round. The retry event
    /// makes the old Battle destroy its plates and itself; then a new Battle on the game object is
    /// put straight into Restart, and its Start runs later and announces it with BATTLE_BEGAN.
    /// </summary>
    private void OnRetryClicked(PointerEventData eventData)
    {
        UIEventTrigger.Get(this).onClick = null;
        EventManager.defaultInstance.Send(this, EventName.BATTLE_RETRY_CLICKED, null);
        // close self
        Close();
        GetComponent<AudioSource>().Stop();
        // start battle again
        GameObject root = GameObject.Find("game");
        Battle battle = root.AddComponent<Battle>();
        battle.Restart();
        // battle restarted, show battle ui again
        UIManager.ShowUI(UIID.BattleUI);
    }

    private void OnInfoClicked(PointerEventData eventData)
    {
    }

    private void OnShareClicked(PointerEventData eventData)
    {

        SocialHelper.OpenShareUI();
    }

    private void OnGameCenterClicked(PointerEventData eventData)
    {
        GameCenterHelper.GetInstance().ShowLeaderboard();
    }
    /// <summary>
    /// The social buttons open external pages in the browser.
    /// </summary>
    private void OnFacebookClicked(PointerEventData eventData)
    {
        Application.OpenURL("https://www.facebook.com/pages/example-game/0000000000000000");
    }
    private void OnTwitterClicked(PointerEventData eventData)
    {
        Application.OpenURL("https://twitter.com/example_game");
    }
}
