/// <summary>
/// What an event carries to its observers.
/// </summary>
public interface IEvent
{
}
