/*
 * Shows the title screen with the best score and starts the round on any tap. Like the failed
 * screen, it clones the main panel into red and blue panels, but it re-tints all three every frame
 * from the current color group, keeping each element's alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 开始界面
/// </summary>
public class BattleStartUI : BaseUI
{
    public GameObject panelMain;
    public GameObject panelRed;
    public GameObject panelBlue;

    public Text txtTitle;
    public Text txtTips;
    public Text txtBestTitle, txtBest;

    private GameObject panelRedClone;
    private GameObject panelBlueClone;
    void Start()
    {
        // The whole panel starts the game.
        UIEventTrigger.Get(this).onClick = OnStartClicked;
        txtTitle.text = Strings.Get(10101);
        txtTips.text = Strings.Get(10102);
        txtBestTitle.text = Strings.Get(10002);
        txtBest.text = string.Format("{0}", PlayerProfile.maxScore);
        GameObject go = (GameObject)GameObject.Instantiate(panelMain.gameObject);
        go.transform.SetParent(panelRed.transform, false);
        // The clones are kept so that Update can tint them each frame.
        panelRedClone = go;
        go = (GameObject)GameObject.Instantiate(panelMain.gameObject);
        go.transform.SetParent(panelBlue.transform, false);
        panelBlueClone = go;
    }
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
            texts[i].color = new Color(color.r, color.g, color.b, texts[i].color.a);
        }
    }
    void Update()
    {
        if (ColorManager.instance.newColorGroup != null)
        {
            SetAllChildrenColor(panelBlueClone, ColorManager.instance.newColorGroup.textBlue);
            SetAllChildrenColor(panelRedClone, ColorManager.instance.newColorGroup.textRed);
            SetAllChildrenColor(panelMain, ColorManager.instance.newColorGroup.textMain);
        }

    }


    /// <summary>
    /// Closes this screen, moves the existing Battle from Ready into Playing and shows the in-game
    /// UI.
    /// </summary>
    private void OnStartClicked(PointerEventData eventData)
    {
        Close();
        Battle.instance.Play();
        UIManager.ShowUI(UIID.BattleUI);
    }
}
