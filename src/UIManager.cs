using UnityEngine;

public static class UIManager
{
    /// <summary>
    /// Opens the screen's prefab under the Canvas.
    /// </summary>
    public static void ShowUI(UIID id)
    {
        GameObject ui = (GameObject)GameObject.Instantiate(Resources.Load("UI/" + id));
        ui.transform.SetParent(GameObject.Find("Canvas").transform, false);
    }
}
