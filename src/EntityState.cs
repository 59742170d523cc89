/// <summary>
/// The lifecycle states an entity passes through, Idle to Dead.
/// </summary>
public enum EntityState
{
    Idle,
    Playing,
    Dying,
    Dead,
}
