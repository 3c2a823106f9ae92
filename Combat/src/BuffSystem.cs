/*
 * Singleton owning all buffs and linking range buffs to the projectiles that carry them.
 * RegisterSkillActivation stores an entry keyed by activation sequence with the player id for each
 * proc effect that fires a Buff-type projectile. RegisterProjectile then fills in the projectile
 * id, and Update copies it onto that player's RangeBuff buffs and drops the entry. Update then
 * steps every buff. The other entry points add, extend or destroy buffs by buff id or projectile
 * id. Local and other players use separate maps with identical handling.
 */
using Ocean.Data;
using System.Collections.Generic;
using UnityEngine;

public class BuffSystem : SingletonBehaviour<BuffSystem> {
    List<Buff> m_buffs = new List<Buff>();

    /// <summary>
    /// Both ids start at -1 meaning not yet known; an entry is resolved only once both are
    /// non-negative.
    /// </summary>
    private class ProjectileInfo {
        public int projectileId;
        public int playerId;
        public ProjectileInfo() {
            projectileId = -1;
            playerId = -1;
        }
    }
    Dictionary<int, ProjectileInfo> m_playerProjectiles = new Dictionary<int, ProjectileInfo>();
    Dictionary<int, ProjectileInfo> m_othersProjectiles = new Dictionary<int, ProjectileInfo>();

    void Update() {

        if(m_playerProjectiles.Count > 0) {
            // Keys are collected and removed after the loop because removing while enumerating a
            // Dictionary throws.
            List<int> removed = new List<int>();
            foreach(var p in m_playerProjectiles) {
                // has projectile been created...
                if (p.Value.playerId >= 0 && p.Value.projectileId >= 0) {
                    foreach (var buff in m_buffs) {
                        if (buff.Type == Ocean.Data.PerksBuffType.BuffType.RangeBuff && buff.PlayerID == p.Value.playerId) {
                            // Every range buff of this player is given this projectile id, and the key
                            // is added once per matching buff.
                            buff.ProjectileId = p.Value.projectileId;
                            removed.Add(p.Key);
                        }
                    }
                }
            }
            // Entries with no matching RangeBuff yet stay in the map and are retried next frame.
            foreach (var e in removed) {
                m_playerProjectiles.Remove(e);
            }
        }

        if (m_othersProjectiles.Count > 0) {
            List<int> removed = new List<int>();
            foreach (var p in m_othersProjectiles) {
                // has projectile been created...
                if (p.Value.playerId >= 0 && p.Value.projectileId >= 0) {
                    foreach (var buff in m_buffs) {
                        if (buff.Type == Ocean.Data.PerksBuffType.BuffType.RangeBuff && buff.PlayerID == p.Value.playerId) {
                            buff.ProjectileId = p.Value.projectileId;
                            removed.Add(p.Key);
                        }
                    }
                }
            }
            foreach (var e in removed) {
                m_othersProjectiles.Remove(e);
            }
        }

        SyncedTime t = SyncedTime.Now;
        for (int i = 0; i < m_buffs.Count; ++i) {
            var b = m_buffs[i];
            // Step's result is ignored, so ended buffs remain listed until BuffRemoved or
            // ProjectileRemoved drops them.
            b.Step(t);
        }
    }

    internal void NewBuff(uint id, Skill skill, uint effectId, Frame startFrame, Frame endFrame, Boat targetPlayer, Boat sourcePlayer) {
        // The buff's start time is taken as now inside Buff, not from startFrame.
        var b = new Buff(id, endFrame.Time, effectId, targetPlayer);
        m_buffs.Add(b);
    }

    internal void BuffDurationChanged(uint id, Frame endFrame) {
        for (int i = 0; i < m_buffs.Count; ++i) {
            // Only the first buff with this id is changed; setting ACTIVE after extending revives
            // an ENDED buff with a fresh visual.
            if (m_buffs[i].ID == id) {
                m_buffs[i].ExtendEndTime(endFrame.Time);
                m_buffs[i].SetState(Buff.State.ACTIVE);
                break;
            }
        }
    }
    internal void BuffRemoved(uint id) {
        for (int i = 0; i < m_buffs.Count; ++i) {
            if (m_buffs[i].ID == id) {
                m_buffs[i].Destroy();
                m_buffs.RemoveAt(i);
                break;
            }
        }
    }
    internal void ProjectileRemoved(uint projectileId) {
        for (int i = 0; i < m_buffs.Count; ++i) {
            // The int and uint are compared as long, so a buff still holding -1 never matches.
            if (m_buffs[i].ProjectileId == projectileId) {
                m_buffs[i].Destroy();
                m_buffs.RemoveAt(i);
                break;
            }
        }
    }

    internal void RegisterProjectile(string projectile, uint projectileId, uint activation_sequence, bool localPlayer) {
        // Single throws if no row or more than one row has this projectile id.
        var pd = StaticData.Projectiles.Data.Single(row => row.ProjectileID == projectile);
        
        if (pd.Type == Ocean.Data.ProjectileType.Type.Buff) {
            var map = localPlayer ? m_playerProjectiles : m_othersProjectiles;

            ProjectileInfo buffData;
            // Only sequences already stored by RegisterSkillActivation are updated, so that call
            // must come first.
            if (map.TryGetValue((int)activation_sequence, out buffData)) {
                buffData.projectileId = (int)projectileId;
            }
        }
    }

    internal void RegisterSkillActivation(uint player, Skill skill, uint activation_sequence, bool localPlayer) {
        for (int i = 0; i < skill.Effects.Length; ++i) {
            var effect = skill.Effects[i];
            if (effect.Static.Reason == Ocean.Data.EffectsReason.Reason.Proc && effect.Static.ProcAction == Ocean.Data.EffectsProcAction.Action.Projectile) {
                string projectile = effect.Static.BuffPerk;
                var pd = StaticData.Projectiles.Data.Single(row => row.ProjectileID == projectile);

                if (pd.Type == Ocean.Data.ProjectileType.Type.Buff) {
                    var map = localPlayer ? m_playerProjectiles : m_othersProjectiles;

                    var buffData = new ProjectileInfo();
                    buffData.playerId = (int)player;

                    // Add throws if this activation sequence is already in the map, e.g. a skill
                    // with two such effects.
                    map.Add((int)activation_sequence, buffData);
                }
            }
        }
    }

    internal Buff FindBuff(uint player, string conditionValue) {
        for (int i = 0; i < m_buffs.Count; ++i) {
            // PlayerID and player are compared as long; the first buff matching both player and
            // name is returned.
            if (m_buffs[i].PlayerID == player && m_buffs[i].BuffName == conditionValue)
                return m_buffs[i];
        }
        return null;
    }
}
