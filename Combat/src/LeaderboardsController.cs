/*
 * Stores the latest leaderboard from the server for each board type, sorted by rank, and raises a
 * static event naming the type that changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardsController : SingletonBehaviour<LeaderboardsController>
{
    public delegate void OnLeaderboardDataAction(Ocean.Proto.Leaderboard.Type type);
    public static event OnLeaderboardDataAction OnLeaderboardData;

    public Dictionary<Ocean.Proto.Leaderboard.Type, List<Ocean.Proto.Leaderboard.Entry>> Leaderboards
    {
        get;
        private set;
    }

    void Start()
    {
        // Created in Start, so Leaderboards is null before then.
        Leaderboards = new Dictionary<Ocean.Proto.Leaderboard.Type, List<Ocean.Proto.Leaderboard.Entry>>();
        RealtimeConnection.AddListener<Ocean.Proto.Leaderboard>(OnLeaderboard);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        RealtimeConnection.RemoveListenersForTarget(this);
    }

    void OnLeaderboard(Ocean.Proto.Leaderboard msg)
    {
        // Keeps the message's own list, replacing any earlier one for that type, and then sorts it
        // in place by ascending rank.
        Leaderboards[msg.type] = msg.entries;
        Leaderboards[msg.type].Sort(CompareLeaderboardEntries);

        if (OnLeaderboardData != null)
        {
            OnLeaderboardData(msg.type);
        }
    }

    static int CompareLeaderboardEntries(Ocean.Proto.Leaderboard.Entry lhs, Ocean.Proto.Leaderboard.Entry rhs)
    {
        return lhs.rank.CompareTo(rhs.rank);
    }
}
