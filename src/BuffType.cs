/// <summary>
/// Buff ids, in the order of BuffFactory's list; each item prefab is Item/&lt;name&gt;.
/// </summary>
public enum BuffType
{
    Shield,
    Frozen,
    DoubleScore,
    Rush,
    Relax,
}
