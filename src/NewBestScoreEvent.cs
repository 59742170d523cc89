/// <summary>
/// Sent by PlayerProfile.score, carrying the new best when a run beats it.
/// </summary>
public class NewBestScoreEvent : IEvent
{
    public int score;

    public NewBestScoreEvent(int score)
    {
        this.score = score;
    }
}
