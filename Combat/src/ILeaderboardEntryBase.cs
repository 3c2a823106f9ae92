/// <summary>
/// A row of a leaderboard list (a player or a guild), filled from one entry and its row index.
/// </summary>
public interface ILeaderboardEntryBase
{
    void Prepare(Ocean.Proto.Leaderboard.Entry entry, int index);
}
