// Stand-in for the game's server: matchmaking, and the way into and out of an arena match.
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        // The match this session plays in, from its LoadMap of the arena until it leaves.
        public Match Match;

        void Handle(JoinMatchmaking msg)
        {
            if (Match == null) Server.JoinQueue(this, Frame);
        }

        void Handle(CancelMatchmaking msg)
        {
            if (Match != null) return;
            Server.LeaveQueue(this);
            Send(new MatchmakingCanceled());
        }

        // A match with bots on the given arena map at once (debug map travel).
        public void StartMatch(uint mapId)
        {
            if (Match != null) return;
            Server.LeaveQueue(this);
            Server.AddMatch(new Match(new List<Session> { this }, Frame, StaticData.Maps.Data.Single(r => r.ID == mapId)));
        }

        // The player's boat where the match has it now, or null outside a match.
        public UnityEngine.Vector3? BoatPosition
        {
            get
            {
                var ship = Match != null ? Match.ShipOf(this) : null;
                return ship != null ? ship.State.Position : (UnityEngine.Vector3?)null;
            }
        }

        void Handle(ForceStartMatches msg) { Server.StartMatches(Frame); }

        void Handle(DebugForceStartMatches msg) { Server.StartMatches(Frame); }

        partial void MapReadyMatch()
        {
            if (Match != null) Match.Ready(this);
        }

        void Handle(ItemActivate msg)
        {
            if (Match != null) Match.Activate(this, msg);
        }

        void Handle(SelectedWeapon msg)
        {
            if (Match != null) Match.SelectWeapon(this, msg.index);
        }

        // Back to the hub (from a match, or any other map); a player who leaves before the result gets no reward.
        void Handle(LeaveMatch msg)
        {
            if (Match != null) Match.Leave(this);
            Match = null;
            if (Map != null && Map.Type != MapType.Type.Hub) LoadMap(StaticData.Maps.Data.First(r => r.Type == MapType.Type.Hub).ID);
        }

        partial void UpdateMatch()
        {
            Server.UpdateMatchmaking(Frame);
            if (Match != null) Match.Update(Frame);
        }
    }

    public partial class Server
    {
        public const int TEAM_SIZE = 3;
        // A player who waits this long is matched with bot ships.
        const uint BOT_WAIT = 5 * Session.FRAMES_PER_SECOND;
        readonly List<KeyValuePair<Session, uint>> m_queue = new List<KeyValuePair<Session, uint>>();
        readonly List<Match> m_matches = new List<Match>();
        uint m_queueFrame;

        public void JoinQueue(Session session, uint frame)
        {
            if (!m_queue.Any(e => e.Key == session)) m_queue.Add(new KeyValuePair<Session, uint>(session, frame));
            SendQueueStats(frame);
        }

        public void LeaveQueue(Session session) { m_queue.RemoveAll(e => e.Key == session); }

        // Once a frame for all sessions: full matches start at once, a lone player's after the wait.
        public void UpdateMatchmaking(uint frame)
        {
            if (frame == m_queueFrame) return;
            m_queueFrame = frame;
            m_queue.RemoveAll(e => e.Key.Ended);
            m_matches.RemoveAll(m => m.Over);
            if (m_queue.Count >= 2 * TEAM_SIZE || (m_queue.Count > 0 && frame - m_queue[0].Value >= BOT_WAIT)) StartMatches(frame);
            else if (frame % Session.FRAMES_PER_SECOND == 0) SendQueueStats(frame);
        }

        // Every queued player into a match now, the empty places taken by bots.
        public void StartMatches(uint frame)
        {
            while (m_queue.Count > 0)
            {
                var players = m_queue.Take(2 * TEAM_SIZE).Select(e => e.Key).ToList();
                m_queue.RemoveRange(0, players.Count);
                m_matches.Add(new Match(players, frame));
            }
        }

        public void AddMatch(Match match) { m_matches.Add(match); }

        void SendQueueStats(uint frame)
        {
            foreach (var entry in m_queue)
            {
                float wait = Math.Max(0, (int)BOT_WAIT - (int)(frame - entry.Value)) / (float)Session.FRAMES_PER_SECOND;
                entry.Key.Send(new MatchmakingStats { players_in_queue = (uint)m_queue.Count, average_wait_time = wait });
            }
        }
    }
}
