// Stand-in for the game's server: an arena match, stepped 30 frames a second with the game's own boat physics.
using System;
using System.Collections.Generic;
using System.Linq;
using Combat;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using Random = System.Random;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace GameServer
{
    // One ship in a match: its player (a session, or a bot), its stats and skills, and its physics.
    public class MatchShip
    {
        public uint PlayerId, ObjectId, Team;
        public string Name;
        public Session Session;
        public bool Bot, Ready;
        public Account Account;
        public ShipRow Row;
        public ShipStats Stats;
        public float BaseSpeed, BaseDefence, Defence;
        public int MaxHp, Hp;
        public List<MatchSkill> Skills = new List<MatchSkill>();
        public uint Selected;
        // The state at the match's frame, and the states and inputs of the frames before it.
        public PhysicsState State;
        public PhysicsState[] History = new PhysicsState[Match.HISTORY];
        public PlayerInput[] Inputs = new PlayerInput[Match.HISTORY];
        public uint[] InputFrames = new uint[Match.HISTORY];
        public PlayerInput Latest;
        public uint LatestFrame, Since;
        public Dictionary<uint, float> Impulses = new Dictionary<uint, float>();
        public uint GlobalCooldownEnd, StunEnd;
        public int DamageDone, Kills;
        // The enemy ships a player's client was told it sees.
        public HashSet<uint> Seen = new HashSet<uint>();
        public bool Dead { get { return Hp <= 0; } }

        public PlayerInput InputFor(uint frame)
        {
            int i = (int)(frame % Match.HISTORY);
            return frame <= LatestFrame && InputFrames[i] == frame ? Inputs[i] : Latest;
        }
    }

    public partial class Match
    {
        public const int HISTORY = 64;
        const uint FPS = Session.FRAMES_PER_SECOND;
        const uint READY_WAIT = 20 * FPS, PRE_BATTLE = 10 * FPS, BATTLE = 180 * FPS, ENDING = 3 * FPS;
        const float VIEW_RANGE = 150f, SPAWN_DISTANCE = 60f, SPAWN_SPACING = 25f;
        static readonly string[] BotNames = { "Anne", "Calico Jack", "Blackbeard", "Grace", "Henry", "Mary", "Ching Shih", "Bartholomew" };
        static readonly Random Rng = new Random();
        static readonly PhysicsConstants Consts = new PhysicsConstants();

        public readonly MapRow Map;
        public readonly ArenaInfo Info = new ArenaInfo();
        public readonly List<MatchShip> Ships = new List<MatchShip>();
        public ArenaState.State State = ArenaState.State.PRE_BATTLE;
        public uint Frame;
        uint m_stateEnd, m_nextId = 1, m_sequence;
        bool m_loading = true;
        int m_winner = -1;

        public bool Over { get { return !Ships.Any(s => s.Session != null && !s.Session.Ended); } }
        bool Fighting { get { return !m_loading && (State == ArenaState.State.BATTLE || State == ArenaState.State.BATTLE_HAS_ENDED); } }

        // The players, in two teams by turns, and bots in the places left; every player is sent the arena map.
        public Match(List<Session> players, uint frame, MapRow map = null)
        {
            var maps = StaticData.Maps.Data.Where(r => r.Type == MapType.Type.Arena && r.InArenaRotation == true).ToList();
            Map = map ?? maps[Rng.Next(maps.Count)];
            Frame = frame;
            m_stateEnd = frame + READY_WAIT;
            for (int i = 0; i < players.Count; ++i) AddShip(players[i], (uint)(i % 2));
            var shipRow = Ships[0].Row;
            for (uint team = 0; team < 2; ++team)
                while (Ships.Count(s => s.Team == team) < Server.TEAM_SIZE) AddShip(null, team, shipRow);
            foreach (var team in new uint[] { 0, 1 })
            {
                var ships = Ships.Where(s => s.Team == team).ToList();
                var arenaTeam = new ArenaInfo.Team();
                for (int i = 0; i < ships.Count; ++i)
                {
                    var s = ships[i];
                    s.State.Position = new Vector3((i - (ships.Count - 1) * 0.5f) * SPAWN_SPACING, 0f, team == 0 ? -SPAWN_DISTANCE : SPAWN_DISTANCE);
                    s.State.Orientation = team == 0 ? 0f : Mathf.PI;
                    s.State.TurretOrientation = s.State.Orientation;
                    s.History[frame % HISTORY] = s.State;
                    arenaTeam.players.Add(new ArenaInfo.Player
                    {
                        user_id = s.PlayerId, name = s.Name, ship = s.Row.ID, guild = Guild(s), country = "",
                        captain_level = s.Account != null ? s.Account.CaptainLevel : 1,
                    });
                }
                Info.teams.Add(arenaTeam);
            }
            foreach (var s in Ships.Where(s => s.Session != null))
            {
                s.Session.Match = this;
                s.Session.LoadMap(Map.ID, Info);
            }
        }

        void AddShip(Session session, uint team, ShipRow botShip = null)
        {
            var ship = new MatchShip { ObjectId = m_nextId++, Team = team, Session = session, Since = Frame, LatestFrame = Frame };
            if (session != null)
            {
                ship.Account = session.Account;
                ship.PlayerId = session.Account.ClientID;
                ship.Name = session.Account.Name;
                ship.Row = BaseItemRow.GetRow<ShipRow>(session.Account.Ship(session.Account.ActiveShip).type);
            }
            else
            {
                ship.Bot = true;
                ship.PlayerId = 1000000 + ship.ObjectId;
                ship.Name = BotNames[(ship.ObjectId - 1) % BotNames.Length];
                ship.Row = botShip;
            }
            SetupShip(ship);
            Ships.Add(ship);
        }

        string Guild(MatchShip s)
        {
            var guild = s.Session != null ? s.Session.Server.GuildOf(s.PlayerId) : null;
            return guild != null ? guild.Properties.name : "";
        }

        // An id for a new object of the match (boats, projectiles, buffs, ropes and other objects share them).
        public uint NextObjectId() { return m_nextId++; }

        public MatchShip ShipOf(Session session) { return Ships.FirstOrDefault(s => s.Session == session); }

        // To every player whose client has the arena loaded.
        void All<T>(T msg, Channel.Semantic channel = Channel.Semantic.RELIABLE)
        {
            foreach (var s in Ships)
                if (s.Session != null && s.Ready && !s.Session.Ended) s.Session.Send(msg, channel);
        }

        // The client's instance controller exists: it is told the whole match.
        public void Ready(Session session)
        {
            var ship = ShipOf(session);
            if (ship == null) return;
            ship.Ready = true;
            ship.Seen.Clear();
            session.Send(new ArenaState { state = State, end_frame_id = m_stateEnd });
            foreach (var s in Ships)
            {
                var boat = new NewBoat
                {
                    client_id = s.PlayerId, object_id = s.ObjectId, boat_item = s.Row.ID, position = s.State.Position.ToProto(),
                    direction = s.State.Orientation, health = (uint)s.Hp, hitbox = new AABB3 { centre = HitboxCentre.ToProto(), extent = HitboxExtent.ToProto() },
                };
                if (s.Skills.Count > 0) boat.weapon_item_id = s.Skills[(int)s.Selected].Data.item_type_id;
                session.Send(boat);
            }
            foreach (var s in Ships) session.Send(StatsMessage(s));
            foreach (var s in Ships)
                foreach (var skill in s.Skills) session.Send(skill.Data);
            session.Send(new SimulationMode { mode = SimulationMode.SimMode.Full });
            if (CapturePoints() != null) session.Send(CaptureMessage());
            UpdateVisibility(ship);
            session.Send(new ShowMap());
            if (m_loading && Ships.All(s => s.Session == null || s.Ready)) BeginPreBattle();
        }

        // A ship whose player has gone stops where it is.
        public void Leave(Session session)
        {
            var ship = ShipOf(session);
            if (ship == null) return;
            ship.Session = null;
            ship.Latest = new PlayerInput();
            ship.LatestFrame = Frame;
        }

        void BeginPreBattle()
        {
            m_loading = false;
            SetState(ArenaState.State.PRE_BATTLE, Frame + PRE_BATTLE);
        }

        void SetState(ArenaState.State state, uint end)
        {
            State = state;
            m_stateEnd = end;
            All(new ArenaState { state = state, end_frame_id = end });
        }

        // Steps the match up to the given frame and sends what changed.
        public void Update(uint now)
        {
            foreach (var s in Ships.Where(s => s.Session != null && s.Session.Ended).ToList()) Leave(s.Session);
            while (Frame < now)
            {
                Step();
                if (Frame % 3 == 0) SendPhysics();
                if (Frame % 15 == 0) foreach (var s in Ships) UpdateVisibility(s);
            }
        }

        void Step()
        {
            uint frame = Frame;
            foreach (var s in Ships)
            {
                if (s.Bot && !s.Dead && Fighting) Steer(s);
                int i = (int)(frame % HISTORY);
                s.Inputs[i] = s.InputFor(frame);
                s.InputFrames[i] = frame;
                Integrate(s, ref s.State, frame);
            }
            Frame = frame + 1;
            foreach (var s in Ships) s.History[Frame % HISTORY] = s.State;
            StepCombat();
            if (Frame % FPS == 0) UpdateCapture();
            if (m_loading)
            {
                if (Frame >= m_stateEnd) BeginPreBattle();
            }
            else if (State == ArenaState.State.PRE_BATTLE && Frame >= m_stateEnd)
            {
                SetState(ArenaState.State.BATTLE, Frame + BATTLE);
                foreach (var s in Ships.Where(s => s.Session != null && s.Ready))
                    s.Session.Send(new SyncPhys { frame = Frame, ship_phys_update = Encode(s) });
            }
            else if (State == ArenaState.State.BATTLE)
            {
                var alive = Ships.Where(s => !s.Dead).Select(s => (int)s.Team).Distinct().ToList();
                if (alive.Count < 2) EndBattle(alive.Count == 1 ? alive[0] : -1);
                else if (Frame >= m_stateEnd) EndBattle(TimeoutWinner());
            }
            else if (State == ArenaState.State.BATTLE_HAS_ENDED && Frame >= m_stateEnd)
            {
                SetState(ArenaState.State.POST_BATTLE, Frame);
                SendResults();
            }
        }

        void EndBattle(int winner)
        {
            m_winner = winner;
            SetState(ArenaState.State.BATTLE_HAS_ENDED, Frame + ENDING);
        }

        // At the end of the clock: more kills, then more health left.
        int TimeoutWinner()
        {
            Func<uint, float> score = t => Ships.Where(s => s.Team == t).Sum(s => s.Kills * 10f + (float)s.Hp / s.MaxHp);
            float a = score(0), b = score(1);
            return a > b ? 0 : b > a ? 1 : -1;
        }

        // One frame of the game's boat physics, as PlayerBoat predicts it: the frame's input, the water under
        // the boat, then the frame's impulse and the pull of its ropes.
        void Integrate(MatchShip s, ref PhysicsState state, uint frame)
        {
            var input = Fighting && !s.Dead ? s.InputFor(frame) : new PlayerInput();
            var map = new MapStats { WaveVelocity = new Vector2(Session.WaveVelocity.x, Session.WaveVelocity.y) };
            PhysUtil.IntegrateBoatMovement(ref state, 1f / FPS, WaterNormal(state.Position.x, state.Position.z, frame), input, map, s.Stats, Consts, false, default(Frame));
            float impulse;
            if (s.Impulses.TryGetValue(frame, out impulse)) state.Velocity += state.MovementVector * impulse * s.Row.Speed;
            var pull = RopePull(s, frame);
            if (pull.HasValue) state.Velocity = PlayerBoat.InterpolateRopeVelocity(state.Velocity, pull.Value, 0.5f);
        }

        // A player's input window (newest first, InputUpdate's delta form) for the frames before the datagram's
        // frame; the frames already stepped are stepped again with it.
        public void Input(Session session, InputUpdate msg, uint frame)
        {
            var s = ShipOf(session);
            if (s == null || frame == 0) return;
            s.State.TurretOrientation = msg.turret_orientation;
            s.State.TurretPitch = msg.turret_pitch;
            uint first = frame;
            for (int k = 0; k < 30; ++k)
            {
                long older = (long)frame - 1 - k;
                if (older < s.Since || older + HISTORY <= Frame + 1) break;
                uint f = (uint)older;
                s.Inputs[f % HISTORY] = new PlayerInput { Throttle = Window(msg.throttle, msg.throttle_offset, k), Turning = Window(msg.turning, msg.turning_offset, k) };
                s.InputFrames[f % HISTORY] = f;
                first = f;
            }
            if (frame - 1 >= s.LatestFrame)
            {
                s.LatestFrame = frame - 1;
                s.Latest = new PlayerInput { Throttle = Window(msg.throttle, msg.throttle_offset, 0), Turning = Window(msg.turning, msg.turning_offset, 0) };
            }
            Resimulate(s, first);
        }

        static float Window(List<float> stored, int offset, int k)
        {
            if (stored.Count == 0) return 0f;
            return k < offset ? stored[0] : stored[Math.Min(k - offset, stored.Count - 1)];
        }

        void Resimulate(MatchShip s, uint from)
        {
            from = Math.Max(from, Math.Max(s.Since, Frame + 2 > HISTORY ? Frame + 2 - HISTORY : 0));
            if (from >= Frame) return;
            var state = s.History[from % HISTORY];
            for (uint f = from; f < Frame; ++f)
            {
                Integrate(s, ref state, f);
                s.History[(f + 1) % HISTORY] = state;
            }
            state.TurretOrientation = s.State.TurretOrientation;
            state.TurretPitch = s.State.TurretPitch;
            s.State = state;
        }

        // A player's own boat is corrected from a few frames back (its client steps on from there with its inputs);
        // the others are sent as they are now.
        void SendPhysics()
        {
            foreach (var viewer in Ships.Where(v => v.Session != null && v.Ready))
            {
                foreach (var s in Ships)
                {
                    if (s == viewer && Frame % 6 == 0)
                    {
                        uint back = Frame > s.Since + 3 ? Frame - 3 : s.Since;
                        viewer.Session.Send(PhysMessage(s, s.History[back % HISTORY], back), Channel.Semantic.Position);
                    }
                    else if (s != viewer)
                    {
                        viewer.Session.Send(PhysMessage(s, s.State, Frame), Channel.Semantic.Position);
                    }
                }
            }
        }

        static PhysUpdate PhysMessage(MatchShip s, PhysicsState state, uint frame)
        {
            return new PhysUpdate
            {
                object_id = s.ObjectId, position = state.Position.ToProto(), orientation = state.Orientation, velocity = state.Velocity.ToProto(),
                angular_velocity = state.AngularVelocity, turret_orientation = s.State.TurretOrientation, turret_pitch = s.State.TurretPitch, timestamp = frame,
            };
        }

        // The boat's state in custom_proto.ShipPhysUpdate's encoding (velocity as heading and speed).
        byte[] Encode(MatchShip s)
        {
            var v = s.State.Velocity;
            var msg = new custom_proto.ShipPhysUpdate
            {
                ship = s.ObjectId, frame_TEMP_TODO_REMOVE = Frame, position = new Vector2(s.State.Position.x, s.State.Position.z),
                orientation = s.State.Orientation, angular_velocity = s.State.AngularVelocity,
                turret_orientation = s.State.TurretOrientation, turret_pitch = s.State.TurretPitch,
                velocity = new custom_proto.ShipPhysUpdate.Velocity { direction = Mathf.Atan2(v.x, v.z), magnitude = new Vector2(v.x, v.z).magnitude },
            };
            var buf = new byte[64];
            int n = msg.encode(buf, 0);
            return buf.Take(n).ToArray();
        }

        // An enemy is seen within view range of any ship of the viewer's team.
        void UpdateVisibility(MatchShip viewer)
        {
            if (viewer.Session == null || !viewer.Ready) return;
            foreach (var s in Ships.Where(e => e.Team != viewer.Team))
            {
                bool seen = Ships.Any(t => t.Team == viewer.Team && (t.State.Position - s.State.Position).magnitude <= VIEW_RANGE);
                if (seen && viewer.Seen.Add(s.ObjectId))
                    viewer.Session.Send(new VisibilityGained { ship_id = s.ObjectId, timestamp = Frame, ship_phys_update = Encode(s) });
                else if (!seen && viewer.Seen.Remove(s.ObjectId))
                    viewer.Session.Send(new VisibilityLost { ship_id = s.ObjectId });
            }
        }

        // A bot heads for the nearest enemy and circles it at weapon range, turret on the target.
        void Steer(MatchShip bot)
        {
            var target = Ships.Where(s => s.Team != bot.Team && !s.Dead).OrderBy(s => (s.State.Position - bot.State.Position).sqrMagnitude).FirstOrDefault();
            if (target == null)
            {
                bot.Latest = new PlayerInput();
                return;
            }
            var d = target.State.Position - bot.State.Position;
            float distance = new Vector2(d.x, d.z).magnitude;
            float bearing = Mathf.Atan2(d.x, d.z);
            float range = bot.Skills.Max(k => k.Sim.MaxRange);
            float heading = distance > 0.7f * range ? bearing : bearing + Mathf.PI * 0.5f;
            bot.Latest = new PlayerInput { Throttle = 1f, Turning = Mathf.Clamp(Maths.WrapAngle(heading - bot.State.Orientation) * 2f, -1f, 1f) };
            bot.State.TurretOrientation = bearing;
            if (State == ArenaState.State.BATTLE) BotFire(bot, target, distance);
        }

        // The water of SubdivisionWater as the client samples it (same noise, wave settings and grid step).
        static readonly SimplexNoise2D Noise = new SimplexNoise2D(24301);
        const float WATER_STEP = 200f / (100 - 1);

        static float WaterHeight(float x, float z, float time)
        {
            var speed = Session.WaveVelocity;
            var scale = Session.WaveScale;
            float noiseY = time * speed.y * scale.y + (z * scale.y);
            float noiseX = time * speed.x * scale.x + (x * scale.x);
            return Noise.Generate(noiseX, noiseY) * (1.0f * Session.WaveAmplitudeMul + Session.WaveAmplitudeAdd);
        }

        static float FrameTime(uint frame) { return ((float)(frame % 2592000u)) * (1f / FPS); }

        static Vector3 WaterNormal(float x, float z, uint frame)
        {
            float time = FrameTime(frame);
            var p0 = new Vector3(x, WaterHeight(x, z, time), z);
            var p1 = new Vector3(x + WATER_STEP, WaterHeight(x + WATER_STEP, z, time), z);
            var p2 = new Vector3(x, WaterHeight(x, z + WATER_STEP, time), z + WATER_STEP);
            return Vector3.Cross(p2 - p0, p1 - p0).normalized;
        }
    }
}
