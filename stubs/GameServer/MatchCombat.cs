// Stand-in for the game's server: combat in an arena match (stats, skills, projectiles, buffs, ropes, capture, results).
using System;
using System.Collections.Generic;
using System.Linq;
using Combat;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using Quaternion = UnityEngine.Quaternion;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace GameServer
{
    // One fitted skill item of a ship: its SkillData, the client's Skill for the aiming maths, and its cooldown.
    public class MatchSkill
    {
        public Item Item;
        public SkillRow Row;
        public SkillData Data;
        public Skill Sim;
        public List<int> Effects;
        public uint CooldownFrames, CooldownEnd;
    }

    public partial class Match
    {
        const uint GLOBAL_COOLDOWN = (uint)(SkillSystem.GLOBAL_COOLDOWN * FPS);
        const float ROPE_PULL = 400f, CAPTURE_RADIUS = 25f, WORLD_EDGE = 200f;
        const uint CAPTURE_RATE = 4;
        static readonly Vector3 HitboxCentre = new Vector3(0f, 1.5f, 0f), HitboxExtent = new Vector3(3f, 2.5f, 8f);
        static readonly string[] BotWeapons = { "CANNON_LIGHT", "MORTAR", "TORPEDO" };
        // Capture points of the maps that have them, in the XZ plane.
        static readonly Dictionary<string, Vector2[]> CaptureAreas = new Dictionary<string, Vector2[]> { { "Arena2", new[] { Vector2.zero } } };

        class Shot
        {
            public uint Id, Start, Frame, End;
            public MatchShip Owner;
            public MatchSkill Skill;
            public ProjectileRow Row;
            public Vector3 Origin, Velocity, Last;
            public float Gravity;
            public bool Done;
        }

        class Buff
        {
            public uint Id, End, NextTick;
            public int Effect;
            public MatchShip Target, Source;
            public EffectPerksRow Perk;
        }

        class Tow
        {
            public uint Id, Start, End;
            public MatchShip Source, Target;
            public Rope Rope;
        }

        readonly List<Shot> m_shots = new List<Shot>();
        readonly List<Buff> m_buffs = new List<Buff>();
        readonly List<Tow> m_ropes = new List<Tow>();
        readonly uint[] m_capture = new uint[2];

        static uint Frames(float? seconds) { return (uint)Mathf.RoundToInt(seconds.GetValueOrDefault() * FPS); }

        // A stat as ItemSystem computes it, the perks counted as item bonuses.
        static float Stat(float value, PerksAttribute.Attribute attr, IEnumerable<KeyValuePair<BasePerkRow, float>> perks)
        {
            var stat = new ItemSystem.Stat { BaseValue = value };
            foreach (var p in perks.Where(p => p.Key.Attribute == attr)) ItemSystem.AddBonus(ref stat, false, p.Key.AttributeOperation, p.Value);
            return stat.FinalValue;
        }

        static KeyValuePair<BasePerkRow, float> Perk(BasePerkRow row, float value) { return new KeyValuePair<BasePerkRow, float>(row, row.AttributeValue ?? value); }

        // An item's main value at its level, as the client's inventory computes it.
        static float ItemValue(Item item) { return new InventoryItem(item).Value; }

        // Stats from the ship row, the fitted items and the crew's perks; skills from the fitted skill items.
        void SetupShip(MatchShip ship)
        {
            var account = ship.Account;
            var fitted = account != null
                ? account.Items.Values.Where(i => i.context == account.ActiveShip && i.index != Account.LOBBY).OrderBy(i => i.index).ToList()
                : new List<Item> { new Item { type = BaseItemRow.GetRow<ItemRow>(BotWeapons[0]).ID }, new Item { type = BaseItemRow.GetRow<ItemRow>(BotWeapons[1 + ship.ObjectId % 2]).ID } };
            var crew = account == null ? new List<CrewPerksRow>()
                : account.Talents().Where(t => t.Type == TalentType.Type.PERK).Select(t => CrewPerksRow.GetOrDefault(t.PerkID)).Where(p => p != null).ToList();
            var groups = ship.Row.Group.Concat(new[] { "SHIP" }).ToArray();
            var perks = crew.Where(p => groups.Contains(p.SkillGroup)).Select(p => Perk(p, 0f)).ToList();
            foreach (var item in fitted)
            {
                var row = BaseItemRow.GetRow<ItemRow>(item.type);
                if (row.Type == ItemType.Type.STATS) perks.AddRange(StatsRow.Get(row.TypeID).Perks.Select(id => Perk(EffectPerksRow.Get(id), ItemValue(item))));
                perks.AddRange(item.perks.Select(id => Perk(ItemPerksRow.Get(id), 0f)));
            }
            ship.BaseSpeed = Stat(ship.Row.Speed, PerksAttribute.Attribute.Speed, perks);
            ship.BaseDefence = ship.Defence = Stat(ship.Row.Defence, PerksAttribute.Attribute.Defence, perks);
            ship.MaxHp = ship.Hp = Mathf.RoundToInt(Stat(ship.Row.HP, PerksAttribute.Attribute.Health, perks));
            ship.Stats = new ShipStats
            {
                Speed = ship.BaseSpeed, Agility = Stat(ship.Row.Agility, PerksAttribute.Attribute.Agility, perks),
                AccelerationForce = ship.Row.AccelerationForce, DecelerationForce = ship.Row.DecelerationForce, WaterVelocityFactor = ship.Row.WaveFactor,
                SlideFactor = ship.Row.SlideFactor, UphillEffect = ship.Row.UphillEffect, DownhillEffect = ship.Row.DownhillEffect,
                TurretAngularVelocity = Stat(ship.Row.TurretAngularVelocity, PerksAttribute.Attribute.TurretAgility, perks),
                MaxTurretAngularVelocity = ship.Row.MaxTurretAngularVelocity,
            };
            foreach (var item in fitted.Where(i => BaseItemRow.GetRow<ItemRow>(i.type).Type == ItemType.Type.SKILL))
            {
                var row = BaseItemRow.GetRow<ItemRow>(item.type);
                var skillRow = SkillRow.Get(row.TypeID);
                var own = crew.Where(p => skillRow.Group.Contains(p.SkillGroup)).Select(p => Perk(p, 0f))
                    .Concat(item.perks.Select(id => ItemPerksRow.Get(id)).Where(p => skillRow.Group.Contains(p.SkillGroup)).Select(p => Perk(p, 0f))).ToList();
                var effects = Enumerable.Range(0, StaticData.Effects.Data.Count).Where(e => StaticData.Effects.Data[e].EffectID.StartsWith(skillRow.ID + "/")).ToList();
                var data = new SkillData
                {
                    player_id = ship.PlayerId, index = (uint)ship.Skills.Count, item_type_id = item.type,
                    max_range = Stat(skillRow.MaxRange.GetValueOrDefault(), PerksAttribute.Attribute.ProjectileRange, own),
                    projectile_count = (uint)Mathf.RoundToInt(Stat(skillRow.ProjectileCount ?? 1, PerksAttribute.Attribute.ProjectileCount, own)),
                    value = Stat(ItemValue(item), PerksAttribute.Attribute.Damage, own),
                };
                data.effects.AddRange(effects.Select(e => new SkillEffect { effect_id = (uint)e, value = 1f }));
                ship.Skills.Add(new MatchSkill
                {
                    Item = account != null ? item : null, Row = skillRow, Data = data, Sim = new Skill(data), Effects = effects,
                    CooldownFrames = Frames(Stat(skillRow.Cooldown, PerksAttribute.Attribute.Cooldown, own)),
                });
            }
        }

        static ShipStatsData StatsMessage(MatchShip s)
        {
            return new ShipStatsData
            {
                id = s.PlayerId, speed = s.Stats.Speed, agility = s.Stats.Agility, hp = (uint)s.MaxHp,
                turret_angular_velocity = s.Stats.TurretAngularVelocity, max_turret_angular_velocity = s.Stats.MaxTurretAngularVelocity,
            };
        }

        // The buffs on a ship change its speed and defence; a new speed is told to every client (it predicts with it).
        void RefreshStats(MatchShip s)
        {
            var perks = m_buffs.Where(b => b.Target == s).Select(b => Perk(b.Perk, 0f)).ToList();
            s.Defence = Stat(s.BaseDefence, PerksAttribute.Attribute.Defence, perks);
            float speed = Stat(s.BaseSpeed, PerksAttribute.Attribute.Speed, perks);
            if (speed == s.Stats.Speed) return;
            s.Stats.Speed = speed;
            All(StatsMessage(s));
        }

        public void SelectWeapon(Session session, uint index)
        {
            var s = ShipOf(session);
            if (s == null || index >= s.Skills.Count) return;
            s.Selected = index;
            foreach (var v in Ships.Where(v => v != s && v.Session != null && v.Ready)) v.Session.Send(new SelectedWeapon { player_id = s.PlayerId, index = index });
        }

        // A player's activation, at the frame it was fired on the client (no further back than a second).
        public void Activate(Session session, ItemActivate msg)
        {
            var s = ShipOf(session);
            if (s == null || msg.skill_index >= s.Skills.Count || msg.position == null || msg.velocity == null) return;
            uint at = Math.Min(Math.Max(msg.timestamp, Frame > FPS ? Frame - FPS : 0), Frame);
            Fire(s, (int)msg.skill_index, at, msg.position.ToUnity(), msg.velocity.ToUnity(), msg.gravity, msg.angles, msg.userdataSpecified ? msg.userdata : (uint?)null);
        }

        // A bot fires the first ready weapon that reaches its target, aimed where the target will be.
        void BotFire(MatchShip bot, MatchShip target, float distance)
        {
            for (int i = 0; i < bot.Skills.Count; ++i)
            {
                var skill = bot.Skills[i];
                if (distance > skill.Sim.MaxRange || distance < skill.Row.MinRange.GetValueOrDefault() || Frame < skill.CooldownEnd || Frame < bot.GlobalCooldownEnd) continue;
                var from = bot.State.Position + Vector3.up * 2f;
                var aim = target.State.Position + target.State.Velocity * (distance / Mathf.Max(skill.Sim.ProjectileSpeed, 1f))
                    + new Vector3((float)Rng.NextDouble() * 12f - 6f, 0f, (float)Rng.NextDouble() * 12f - 6f);
                aim.y = 0f;
                Vector3 velocity;
                if (!skill.Sim.CalculateProjectileFiringVector(from, aim, out velocity)) continue;
                if (bot.Selected != i)
                {
                    bot.Selected = (uint)i;
                    All(new ActiveWeaponChanged { player = bot.PlayerId, weapon_item_id = skill.Data.item_type_id });
                }
                Fire(bot, i, Frame, from, velocity, skill.Sim.m_gravity, new List<float>(), null);
                return;
            }
        }

        // Checks the cooldowns and the stun, tells every client (the firing one by its userdata), then runs the
        // skill's activation effects: projectiles, the boat impulse, a buff on the ship itself.
        void Fire(MatchShip s, int index, uint at, Vector3 position, Vector3 velocity, float gravity, List<float> angles, uint? userdata)
        {
            var skill = s.Skills[index];
            if (s.Dead || State != ArenaState.State.BATTLE || at + 2 < skill.CooldownEnd || at + 2 < s.GlobalCooldownEnd || at < s.StunEnd) return;
            skill.CooldownEnd = at + skill.CooldownFrames;
            s.GlobalCooldownEnd = at + GLOBAL_COOLDOWN;
            int count = (int)skill.Data.projectile_count;
            var spread = new List<float>(angles);
            float degrees = skill.Row.AimingSpread.GetValueOrDefault();
            for (int i = spread.Count; i < count && count > 1; ++i)
                spread.Add(Mathf.Deg2Rad * (skill.Row.ProjectileSpread == "RANDOM" ? ((float)Rng.NextDouble() - 0.5f) * degrees : -degrees * 0.5f + i * degrees / (count - 1)));
            uint sequence = ++m_sequence;
            foreach (var v in Ships.Where(v => v.Session != null && v.Ready))
            {
                var msg = new ItemActivate
                {
                    player_id = s.PlayerId, skill_index = (uint)index, cooldown_end = skill.CooldownEnd, position = position.ToProto(),
                    velocity = velocity.ToProto(), gravity = gravity, timestamp = at,
                };
                msg.angles.AddRange(spread);
                if (v == s && userdata.HasValue) msg.userdata = userdata.Value;
                else msg.activation_sequence = sequence;
                v.Session.Send(msg);
            }
            foreach (int e in skill.Effects)
            {
                var row = StaticData.Effects.Data[e];
                if (row.ProcAction == EffectsProcAction.Action.FireProjectileAndForget)
                {
                    for (int i = 0; i < count; ++i)
                        AddShot(s, skill, e, position, count == 1 ? velocity : Quaternion.AngleAxis(Mathf.Rad2Deg * spread[i], Vector3.up) * velocity, gravity, at, userdata, sequence);
                }
                else if (row.ProcAction == EffectsProcAction.Action.SwitchBoatImpulseValue)
                {
                    s.Impulses[at] = skill.Data.effects.Single(x => x.effect_id == e).value * skill.Data.value;
                    Resimulate(s, at);
                }
                else if (row.ProcAction == EffectsProcAction.Action.IndividualBuffFixedDuration)
                {
                    AddBuff(s, s, skill, e, at);
                }
            }
        }

        void AddShot(MatchShip s, MatchSkill skill, int effect, Vector3 position, Vector3 velocity, float gravity, uint at, uint? userdata, uint sequence)
        {
            var row = StaticData.Effects.Data[effect];
            var shot = new Shot
            {
                Id = m_nextId++, Start = at, Frame = at, End = at + Frames(row.Duration), Owner = s, Skill = skill, Origin = position, Last = position,
                Velocity = velocity, Gravity = gravity, Row = StaticData.Projectiles.Data.Single(r => r.ProjectileID == row.BuffPerk),
            };
            m_shots.Add(shot);
            foreach (var v in Ships.Where(v => v.Session != null && v.Ready))
            {
                var msg = new ProjectileCreate { id = shot.Id, effect_id = (uint)effect };
                if (v == s && userdata.HasValue) msg.userdata = userdata.Value;
                else msg.activation_sequence = sequence;
                v.Session.Send(msg);
            }
        }

        // Projectiles fly to this frame; buffs tick and end; ropes end.
        void StepCombat()
        {
            foreach (var shot in m_shots.ToList())
            {
                while (shot.Frame < Frame && !shot.Done) StepShot(shot);
                if (shot.Done)
                {
                    m_shots.Remove(shot);
                    All(new ProjectileDestroy { id = shot.Id });
                }
            }
            foreach (var buff in m_buffs.ToList())
            {
                if (Frame >= buff.End) EndBuff(buff);
                else if (Frame >= buff.NextTick && buff.Perk.Attribute == PerksAttribute.Attribute.Health)
                {
                    buff.NextTick += FPS;
                    Damage(buff.Target, buff.Source, -Mathf.RoundToInt(buff.Perk.AttributeValue.GetValueOrDefault()));
                }
            }
            foreach (var tow in m_ropes.Where(r => Frame >= r.End).ToList()) EndRope(tow);
        }

        // One frame of flight on the skill's trajectory (torpedoes on the water line): a ship in its way is hit,
        // water or the end of its lifetime or of the world stops it.
        void StepShot(Shot shot)
        {
            shot.Frame++;
            float t = (shot.Frame - shot.Start) / (float)FPS;
            var position = shot.Origin + shot.Velocity * t - Vector3.up * (0.5f * shot.Gravity * t * t);
            bool line = shot.Row.Type == ProjectileType.Type.LINE;
            if (line) position.y = 0f;
            foreach (var s in Ships)
            {
                if (s == shot.Owner || s.Dead || !Hits(s, shot.Last, position, shot.Row.Radius.GetValueOrDefault(), shot.Frame)) continue;
                Hit(shot, s);
                shot.Done = true;
                return;
            }
            shot.Done = (!line && position.y < WaterHeight(position.x, position.z, FrameTime(shot.Frame))) || shot.Frame >= shot.End
                || Mathf.Abs(position.x) > WORLD_EDGE || Mathf.Abs(position.z) > WORLD_EDGE || Mathf.Abs(position.y) > 100f;
            shot.Last = position;
        }

        // The segment against the ship's hit box (in the ship's frame, the ship on the water), widened by the radius.
        static bool Hits(MatchShip s, Vector3 a, Vector3 b, float radius, uint frame)
        {
            var centre = s.State.Position;
            centre.y = WaterHeight(centre.x, centre.z, FrameTime(frame));
            var inverse = Quaternion.Inverse(s.State.Rotation);
            for (int i = 1; i <= 4; ++i)
            {
                var p = inverse * (Vector3.Lerp(a, b, i / 4f) - centre) - HitboxCentre;
                var outside = new Vector3(Mathf.Max(Mathf.Abs(p.x) - HitboxExtent.x, 0f), Mathf.Max(Mathf.Abs(p.y) - HitboxExtent.y, 0f), Mathf.Max(Mathf.Abs(p.z) - HitboxExtent.z, 0f));
                if (outside.magnitude <= radius) return true;
            }
            return false;
        }

        // The skill's effects that a hit on an enemy proc: damage, a buff, a stun, a rope.
        void Hit(Shot shot, MatchShip target)
        {
            if (target.Team == shot.Owner.Team) return;
            foreach (int e in shot.Skill.Effects)
            {
                var row = StaticData.Effects.Data[e];
                if (row.Condition1 == EffectsCondition.Condition.WhenMaterialHit && row.ConditionValue1 != shot.Row.ProjectileID) continue;
                switch (row.ProcAction)
                {
                    case EffectsProcAction.Action.ProjectileOnLifetime:
                        Damage(target, shot.Owner, Mathf.Max(1, Mathf.RoundToInt(shot.Skill.Data.value * 100f / (100f + target.Defence))));
                        break;
                    case EffectsProcAction.Action.IndividualBuffOnCollision:
                        AddBuff(target, shot.Owner, shot.Skill, e, Frame);
                        break;
                    case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
                        Stun(target, Frames(row.Duration));
                        break;
                    case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
                        AddRope(shot.Owner, target, Frames(row.Duration));
                        break;
                }
            }
        }

        // Damage during the battle; at zero health the ship dies, its killer counted.
        void Damage(MatchShip target, MatchShip source, int amount)
        {
            if (target.Dead || amount == 0 || State != ArenaState.State.BATTLE) return;
            amount = Math.Min(amount, target.Hp);
            target.Hp -= amount;
            if (source != null && source.Team != target.Team) source.DamageDone += Math.Max(amount, 0);
            All(new HealthChange { object_id = target.ObjectId, amount = -amount });
            if (!target.Dead) return;
            var death = new ShipDeath { ship_id = target.ObjectId };
            if (source != null && source != target)
            {
                source.Kills++;
                death.source_player = source.PlayerId;
            }
            All(death);
            foreach (var buff in m_buffs.Where(b => b.Target == target).ToList()) EndBuff(buff);
            foreach (var tow in m_ropes.Where(r => r.Source == target || r.Target == target).ToList()) EndRope(tow);
        }

        // A buff of the effects table (its perk names it); the same buff again on the ship lasts longer instead.
        void AddBuff(MatchShip target, MatchShip source, MatchSkill skill, int effect, uint start)
        {
            if (target.Dead) return;
            var row = StaticData.Effects.Data[effect];
            uint end = start + Frames(row.Duration);
            var old = m_buffs.FirstOrDefault(b => b.Target == target && b.Effect == effect);
            if (old != null)
            {
                old.End = end;
                All(new BuffDurationChanged { id = old.Id, end_time = end });
                return;
            }
            var buff = new Buff { Id = m_nextId++, End = end, NextTick = start + FPS, Effect = effect, Target = target, Source = source, Perk = EffectPerksRow.Get(row.BuffPerk) };
            m_buffs.Add(buff);
            All(new NewBuff
            {
                id = buff.Id, skill_index = skill.Data.index, effect_id = (uint)effect, target_player = target.PlayerId,
                source_player = source.PlayerId, start_time = start, duration = end - start,
            });
            RefreshStats(target);
        }

        void EndBuff(Buff buff)
        {
            m_buffs.Remove(buff);
            All(new BuffEnded { id = buff.Id });
            RefreshStats(buff.Target);
        }

        // A stunned ship fires nothing; a player's client is told.
        void Stun(MatchShip target, uint duration)
        {
            if (target.Dead) return;
            target.StunEnd = Frame + duration;
            if (target.Session != null && target.Ready) target.Session.Send(new Stun { frame = Frame, duration = duration });
        }

        // A rope pulls two ships together, each by the other's share of their masses (the game's Rope).
        void AddRope(MatchShip source, MatchShip target, uint duration)
        {
            if (source.Dead || target.Dead) return;
            var tow = new Tow { Id = m_nextId++, Start = Frame, End = Frame + duration, Source = source, Target = target, Rope = new Rope { PullStrength = ROPE_PULL } };
            tow.Rope.Source = new Rope.EndPoint { Mass = source.Row.HP, PredictPosition = (o, f) => source.State.Position };
            tow.Rope.Target = new Rope.EndPoint { Mass = target.Row.HP, PredictPosition = (o, f) => target.State.Position };
            m_ropes.Add(tow);
            All(new NewRope
            {
                rope_id = tow.Id, source_id = source.ObjectId, target_id = target.ObjectId, start_time = tow.Start, end_time = tow.End,
                @params = new NewRope.Params { source_mass = source.Row.HP, target_mass = target.Row.HP, pull_strength = ROPE_PULL },
            });
        }

        void EndRope(Tow tow)
        {
            m_ropes.Remove(tow);
            All(new RopeDestroyed { rope_id = tow.Id, destroy_frame = Frame });
        }

        // The mean goal velocity of the ropes on a ship at a frame (PlayerBoat.RopeVelocityForFrame), or none.
        Vector3? RopePull(MatchShip s, uint frame)
        {
            var goals = m_ropes.Where(r => frame >= r.Start && frame < r.End && (r.Source == s || r.Target == s))
                .Select(r => r.Source == s ? r.Rope.SourceGoalVelocity(default(Frame)) : r.Rope.TargetGoalVelocity(default(Frame)))
                .Where(v => v.HasValue).Select(v => v.Value).ToList();
            if (goals.Count == 0) return null;
            return goals.Aggregate(Vector3.zero, (a, b) => a + b) * (1f / goals.Count);
        }

        Vector2[] CapturePoints()
        {
            Vector2[] points;
            return CaptureAreas.TryGetValue(Map.FileName, out points) ? points : null;
        }

        // The scores, the leading team last (CaptureProgress shows the last).
        CaptureState CaptureMessage()
        {
            var msg = new CaptureState();
            msg.scores.AddRange(new uint[] { 0, 1 }.Where(t => m_capture[t] > 0).OrderBy(t => m_capture[t]).Select(t => new CaptureScore { team_index = t, score = m_capture[t] }));
            return msg;
        }

        // Each second a point held by one team alone scores for it; the requirement wins the battle.
        void UpdateCapture()
        {
            var points = CapturePoints();
            if (points == null || State != ArenaState.State.BATTLE) return;
            bool changed = false;
            foreach (var point in points)
            {
                var teams = Ships.Where(s => !s.Dead && (new Vector2(s.State.Position.x, s.State.Position.z) - point).magnitude <= CAPTURE_RADIUS).Select(s => s.Team).Distinct().ToList();
                if (teams.Count != 1) continue;
                m_capture[teams[0]] += CAPTURE_RATE;
                changed = true;
            }
            if (!changed) return;
            All(CaptureMessage());
            uint requirement = StaticData.GetConfigUInt("CAPTURE_POINT_REQUIREMENT");
            for (int team = 0; team < 2; ++team)
                if (m_capture[team] >= requirement) EndBattle(team);
        }

        // The rewards go into each player's account (resources, infamy, XP of the fitted skill items), then every
        // player gets the result: its own outcome and rewards, and the teams' figures.
        void SendResults()
        {
            var rewards = new Dictionary<MatchShip, List<ArenaResult.Resource>>();
            var infamy = Ships.ToDictionary(s => s, s => new uint[] { s.Account != null ? s.Account.Infamy : 0, s.Account != null ? s.Account.Infamy : 0 });
            var tokens = Ships.ToDictionary(s => s, s => 0);
            foreach (var s in Ships.Where(s => s.Session != null && !s.Session.Ended))
            {
                bool won = m_winner == (int)s.Team, tie = m_winner < 0;
                var amounts = new Dictionary<ResourceType.Type, int>
                {
                    { ResourceType.Type.RES_GOLD, 100 + s.DamageDone / 2 + 150 * s.Kills + (won ? 500 : tie ? 250 : 0) },
                    { ResourceType.Type.RES_SUGAR, 20 + 50 * s.Kills + (won ? 100 : 0) },
                    { ResourceType.Type.RES_VICTORY_TOKEN, won ? 1 + (s.Dead ? 0 : 1) + (s.Kills > 0 ? 1 : 0) : 0 },
                };
                var gained = new List<ArenaResult.Resource>();
                foreach (var pair in amounts)
                {
                    int before = s.Account.Get(pair.Key);
                    s.Session.Grant(pair.Key, pair.Value);
                    gained.Add(new ArenaResult.Resource { id = (uint)pair.Key, diff = s.Account.Get(pair.Key) - before });
                }
                rewards[s] = gained;
                tokens[s] = gained.Last().diff;
                s.Session.AddInfamy(won ? 20 + 5 * s.Kills : tie ? 0 : -10);
                s.Account.Battles++;
                if (won) s.Account.Wins++;
                s.Account.Kills += (uint)s.Kills;
                s.Session.AddAchievementProgress("VETERAN", 1);
                if (s.Kills > 0) s.Session.AddAchievementProgress("SINKER", (ulong)s.Kills);
                infamy[s][1] = s.Account.Infamy;
                s.Account.AdBonus = gained.Take(2).Select(r => new ArenaResult.Resource { id = r.id, diff = r.diff / 2 }).ToList();
                var items = s.Skills.Where(k => k.Item != null).Select(k => k.Item).ToList();
                foreach (var item in items) Account.SetXP(item, item.xp + 10 + (uint)s.DamageDone / 10);
                s.Session.Send(s.Account.ResourcesMessage());
                if (items.Count > 0) s.Session.SendItems(new UpdateInventory(), items);
            }
            foreach (var s in rewards.Keys.Where(s => s.Ready))
            {
                var msg = new ArenaResult { result = m_winner < 0 ? ArenaResult.Result.RESULT_TIE : m_winner == (int)s.Team ? ArenaResult.Result.RESULT_VICTORY : ArenaResult.Result.RESULT_LOSS };
                msg.resources.AddRange(rewards[s]);
                msg.bonus_resources.AddRange(s.Account.AdBonus);
                foreach (var team in new uint[] { 0, 1 })
                {
                    var arenaTeam = new ArenaResult.Team();
                    arenaTeam.players.AddRange(Ships.Where(p => p.Team == team).Select(p => new ArenaResult.Player
                    {
                        user_id = p.PlayerId, old_infamy = infamy[p][0], new_infamy = infamy[p][1], damage_done = (uint)p.DamageDone,
                        kills = (uint)p.Kills, tokens = (uint)tokens[p], health = p.Hp,
                    }));
                    msg.teams.Add(arenaTeam);
                }
                s.Session.Send(msg);
            }
        }
    }
}
