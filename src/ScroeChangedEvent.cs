/// <summary>
/// The event payload that hands a score and a scoreCount to observers.
/// </summary>
public class ScroeChangedEvent : IEvent
{
    public int score;
    public int scoreCount;

    public ScroeChangedEvent(int score, int scoreCount)
    {
        this.score = score;
        this.scoreCount = scoreCount;
    }
}
