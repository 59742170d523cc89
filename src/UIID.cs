/// <summary>
/// The screens; each is the prefab Resources/UI/&lt;UIID&gt;.
/// </summary>
public enum UIID
{
    BattleStartUI,
    BattleUI,
    BattleFailedUI,
    TutorialUI,
}
