/*
 * Binds one SkillEffect from Ocean.Proto (Dynamic) to its row in the static effects table (Static)
 * and to the owning Skill, then reacts to skill activation and to events from the projectiles it
 * creates: lifetime ticks, periodic ticks and collisions of several kinds. Every handler except
 * OnActivate first runs CheckConditions on up to two conditions from the row and stops if either
 * fails. Each handler then switches on the row's ProcAction: FireProjectileAndForget creates
 * projectiles, ProjectileOnLifetime removes the current projectile, listed kinds do nothing, and
 * unlisted kinds only log a warning. All handlers except OnPeriodically end by spawning the row's
 * visual prefab at the event point through DoVisual. Projectile rows are always found by matching
 * ProjectileID against the effect row's BuffPerk text.
 */
using Ocean.Data;
using Ocean.Proto;
using Ocean.SceneAsset;
using Pathfinding.Serialization.JsonFx;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;

// dataless effect class, since we may decide to put cast-time (static?) data 
// in skill effects in future
public class Effect
{
    /// <summary>
    /// The static row is fetched once here, with effect_id used directly as the index into
    /// Effects.Data, so every handler later reads the same Static without looking it up again.
    /// </summary>
    public Effect(Skill skill, Ocean.Proto.SkillEffect dynamic)
    {
        Skill = skill;
        Dynamic = dynamic;

        Static = StaticData.Effects.Data[(int)dynamic.effect_id];
    }

    public Skill Skill { get; private set; }
    /// <summary>
    /// Per-instance effect values; SwitchBoatImpulseValue multiplies its value with the skill's own
    /// value.
    /// </summary>
    public Ocean.Proto.SkillEffect Dynamic { get; private set; }
    /// <summary>
    /// Table row that drives all behaviour here: ProcAction picks the switch case, Visual names the
    /// prefab, Condition1/2 gate the handlers, Duration becomes projectile lifetime and BuffPerk
    /// names the projectile row.
    /// </summary>
    public EffectRow Static { get; private set; }

    /// <summary>
    /// For the two Delivery and two Seethe kinds listed below this returns without spawning
    /// anything; every other kind spawns the row's Visual prefab through the static overload.
    /// </summary>
    public void DoVisual(Vector3 position, Vector3 normal, Boat boat = null)
    {
        if (Static.ProcAction == EffectsProcAction.Action.DeliveryProjectile ||
            Static.ProcAction == EffectsProcAction.Action.SeetheProjectile ||
            Static.ProcAction == EffectsProcAction.Action.DeliveryFloatingFiance ||
            Static.ProcAction == EffectsProcAction.Action.SeetheFloatingFiance)
        {
            return;
        }

        DoVisual(Static.Visual, position, normal, boat);
    }

    /// <summary>
    /// Spawns a visual prefab by resource ID at a point, with its up axis turned to face the given
    /// normal.
    /// </summary>
    public static void DoVisual(string ID, Vector3 position, Vector3 normal, Boat boat = null)
    {
        // A null or empty ID spawns nothing and logs nothing.
        if (!string.IsNullOrEmpty(ID))
        {
            GameObject visualEffectAsset = ResourcesCache.Load<GameObject>(ID);
            // A missing asset is only logged as a warning; the caller continues as if the visual
            // had played.
            if (visualEffectAsset == null)
            {
                Debug.LogWarning("Effect visualization effects/" + ID + " not found in assets!");
                return;
            }
            // FromToRotation maps world up onto the normal, so a normal of (0,1,0) gives the
            // identity rotation and a normal of (1,0,0) tips the prefab 90 degrees onto its side.
            GameObject fx = UnityEngine.Object.Instantiate(visualEffectAsset, position, Quaternion.FromToRotation(Vector3.up, normal));
            fx.AddComponent<EffectBehaviour>();
            var shipFollower = fx.GetComponent<ShipFollower>();
            // The follower is only given a boat when both exist; OnActivate, OnLifetime and
            // collisions without a boat leave it unassigned.
            if(shipFollower != null && boat != null)
            {
                shipFollower.Boat = boat;
            }
        }
    }

    // Called when a skill is activated successfully
    public void OnActivate(Vector3 position, Vector3 velocity, float gravity, InstanceController.Player player, Frame frame, ItemActivate ia)
    {

        // Activation is not gated by CheckConditions; only the ProcAction decides what happens
        // here.
        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    // Gravity is stored on the skill before the projectiles below receive this
                    // Skill in Initialize.
                    Skill.m_gravity = gravity;

                    // The projectile row is the one whose ProjectileID equals the effect row's
                    // BuffPerk text.
                    ProjectileRow projrow = StaticData.Projectiles.Data.Single(row => row.ProjectileID == Static.BuffPerk);

                    // A single projectile flies along the given velocity unchanged and records
                    // nothing in ia.angles.
                    if (Skill.Dynamic.projectile_count == 1)
                    {
                        CreateProjectile(position, player, frame, projrow, velocity, Static.Duration);
                    }
                    else
                    {
                        // AimingSpread is the total fan width in degrees, since the angles built
                        // from it are fed to AngleAxis as degrees; the first projectile starts at
                        // minus half of it.
                        float projectile_spread = Skill.Static.AimingSpread.Value;
                        float angle = - projectile_spread * 0.5f;
                        // Only the exact text RANDOM selects random angles; any other
                        // ProjectileSpread value gives an even fan.
                        bool spread_random = Skill.Static.ProjectileSpread == "RANDOM";
                        
                        Debug.Log("spread: " + projectile_spread);
                        Vector3 v0 = velocity;
                        Debug.Log("v0: " + v0);
                        // An empty ia.angles means this call chooses the angles and records them;
                        // a filled list is replayed as given, so it needs at least
                        // projectile_count entries and a second call with the same ia reproduces
                        // the same directions.
                        bool generate_angles = ia.angles.Count == 0; 
                        for (int i = 0; i < Skill.Dynamic.projectile_count; i++) 
                        {
                            float degree;
                            if(generate_angles)
                            {
                                if(spread_random)
                                {
                                    // Random mode draws each angle independently and uniformly
                                    // within half the spread on either side of the aim.
                                    degree = Random.Range(-projectile_spread * 0.5f, projectile_spread * 0.5f);
                                }
                                else
                                {
                                    // Even spacing across the full spread, e.g. spread 30 with 3
                                    // projectiles gives -15 + i*15, so -15, 0 and 15 degrees; the
                                    // count is at least 2 here because 1 is handled above, so the
                                    // divisor is never zero.
                                    degree = angle + i * projectile_spread / (Skill.Dynamic.projectile_count - 1);
                                }
                            }
                            else
                            {
                                // Recorded angles are in radians and are turned back into degrees
                                // for AngleAxis.
                                degree = Mathf.Rad2Deg * ia.angles[i];
                            }
                            
                            // Rotating about world up keeps the fan horizontal, e.g. 90 degrees
                            // turns a velocity of (0,0,1) into (1,0,0) with the same speed.
                            Vector3 v = Quaternion.AngleAxis(degree, Vector3.up) * v0;
                            CreateProjectile(position, player, frame, projrow, v, Static.Duration);
                            if(generate_angles)
                            {
                                // Angles are stored in radians and in projectile order, matching
                                // the index used when they are replayed.
                                ia.angles.Add(Mathf.Deg2Rad * degree);
                            }
                        }
                    }
                    break;
                }

            case EffectsProcAction.Action.SwitchBoatImpulseValue:
                {
                    // The impulse size is the product of both values, e.g. 2 times 1.5 gives 3,
                    // and it is registered at the current frame of the realtime connection rather
                    // than the frame passed in.
                    player.ActiveBoat.AddPredictedImpulse(SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame, Dynamic.value * Skill.Dynamic.value);
                    break;
                }

            // These kinds are accepted on activation but need no action here; any kind not in this
            // list falls to the warning below.
            case EffectsProcAction.Action.ProjectileOnLifetime:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    // An unsupported kind is only logged; the visual after the switch still plays.
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        // The visual is aimed along the direction of travel rather than a surface normal, and is
        // not attached to any boat.
        DoVisual(position, velocity.normalized, null);
    }

    /// <summary>
    /// Spawns one projectile prefab at a point with identity rotation; its direction and speed are
    /// carried only by v, which Initialize receives with the lifetime and the row's radius.
    /// </summary>
    public void CreateProjectile(Vector3 position, InstanceController.Player player, Frame frame, ProjectileRow projrow, Vector3 v, float? lifetime)
    {
        GameObject projectileAsset = ResourcesCache.Load<GameObject>(projrow.Visual);
        // If the row's Visual asset cannot be loaded, no projectile is created and nothing is
        // logged.
        if(projectileAsset != null)
        {
            GameObject projectile = UnityEngine.Object.Instantiate(projectileAsset, position, Quaternion.identity);
            projectile.GetComponent<Projectile>().Initialize(Skill, projrow, v, player, frame, lifetime, projrow.Radius);
        }
    }

    /// <summary>
    /// Called with the projectile's current position and a surface normal; only
    /// ProjectileOnLifetime does anything beyond the visual, and FireProjectileAndForget is not
    /// listed here so it reaches the warning.
    /// </summary>
    public void OnLifetime(Projectile projectile, Vector3 position, Vector3 normal)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    // The projectile is removed before the visual is spawned, so the visual plays
                    // at the point passed in rather than following the projectile.
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(position, normal, null);
    }

    /// <summary>
    /// Conditions are checked with no projectile, so any condition that reads projectile data fails
    /// and only WhenSelfHasBuff or an unset condition can pass; no kind acts here and no visual is
    /// spawned.
    /// </summary>
    public void OnPeriodically()
    {
        if (!CheckConditions(null)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }
    }

    /// <summary>
    /// Generic collision: only ProjectileOnLifetime acts, and FireProjectileAndForget is listed as
    /// a no-op, unlike the water, terrain, team, enemy, others, torpedo and shield handlers which
    /// spawn a follow-up projectile.
    /// </summary>
    public void OnCollision(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.FireProjectileAndForget:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        // Passing the collision's boat lets a ShipFollower on the visual attach to the boat that
        // was hit.
        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Hitting water spawns the BuffPerk projectile at the hit point for FireProjectileAndForget
    /// and removes the projectile for ProjectileOnLifetime.
    /// </summary>
    public void OnCollisionWater(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Terrain hits behave the same as water hits: follow-up projectile for
    /// FireProjectileAndForget, removal for ProjectileOnLifetime.
    /// </summary>
    public void OnCollisionTerrain(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Hitting the owner's own boat never spawns a follow-up projectile; FireProjectileAndForget is
    /// listed as a no-op here.
    /// </summary>
    public void OnCollisionSelf(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.FireProjectileAndForget:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Like OnCollisionSelf, a hit on a boat that is not the owner's only removes the projectile
    /// for ProjectileOnLifetime and spawns nothing for FireProjectileAndForget.
    /// </summary>
    public void OnCollisionNotSelf(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.FireProjectileAndForget:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Teammate hits spawn a follow-up projectile for FireProjectileAndForget and remove the
    /// projectile for ProjectileOnLifetime.
    /// </summary>
    public void OnCollisionTeammates(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Team hits follow the same two actions as teammate hits.
    /// </summary>
    public void OnCollisionTeam(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Enemy hits follow the same two actions as teammate hits.
    /// </summary>
    public void OnCollisionEnemy(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Hits on other targets follow the same two actions as teammate hits.
    /// </summary>
    public void OnCollisionOthers(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Torpedo hits follow the same two actions as teammate hits.
    /// </summary>
    public void OnCollisionTorpedo(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Shield hits follow the same two actions as teammate hits.
    /// </summary>
    public void OnCollisionShield(Projectile projectile, Projectile.Collision collision)
    {
        if (!CheckConditions(projectile)) return;

        switch (Static.ProcAction)
        {
            case EffectsProcAction.Action.FireProjectileAndForget:
                {
                    SpawnProjectile(projectile, collision);
                    break;
                }

            case EffectsProcAction.Action.ProjectileOnLifetime:
                {
                    RemoveProjectile(projectile);
                    break;
                }

            case EffectsProcAction.Action.BoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOngoing:
            case EffectsProcAction.Action.IndividualBoatImpulseFixedDuration:
            case EffectsProcAction.Action.IndividualBoatImpulseOnCollision:
            case EffectsProcAction.Action.IndividualBuffFixedDuration:
            case EffectsProcAction.Action.IndividualBuffOnCollision:
            case EffectsProcAction.Action.SeetheProjectile:
            case EffectsProcAction.Action.DeliveryProjectile:
            case EffectsProcAction.Action.SeetheFloatingFiance:
            case EffectsProcAction.Action.DeliveryFloatingFiance:
            case EffectsProcAction.Action.DeliveryGasCloudVolatile:
            case EffectsProcAction.Action.DeliveryGasCloudHonest:
            case EffectsProcAction.Action.DeliveryEntryTrace:
            case EffectsProcAction.Action.ProjectileOnCollisionTorpedo:
            case EffectsProcAction.Action.ProjectileOnCollisionShield:
            case EffectsProcAction.Action.ProjectileOnCollisionOthers:
                {
                    break;
                }

            default:
                {
                    Debug.LogWarning("Effect " + Static.EffectID + " does not support " + Static.ProcAction.ToString());
                    break;
                }
        }

        DoVisual(collision.Point, collision.Normal, collision.Boat);
    }

    /// <summary>
    /// Returns true only when both configured conditions pass; the loop runs once for Condition1
    /// and once more for Condition2 if that is not None, and any failing condition returns false at
    /// once.
    /// </summary>
    private bool CheckConditions(Projectile projectile)
    {
        EffectsCondition.Condition condition = Static.Condition1;
        // Condition values are text from the row and are interpreted per condition: a projectile
        // ID, a number, or a buff name.
        string val = Static.ConditionValue1;

        // Conditions not handled below, including None, pass without any check.
        bool second_condition = false;
        while (true)
        {
            if (condition == EffectsCondition.Condition.WhenMaterialHit)
            {
                // A missing projectile fails the check; otherwise the value must equal the
                // projectile's own ProjectileID exactly.
                if (projectile == null || val != projectile.GetProjectileData().ProjectileID)
                {
                    return false;
                }
            }
            else if (condition == EffectsCondition.Condition.AfterFor)
            {
                // Numbers are parsed with the invariant culture so text like 1.5 reads the same on
                // every locale; text that is not a number makes float.Parse throw. With value 2, a
                // projectile at Time 1.5 fails and at Time 2 passes.
                if (projectile == null || float.Parse(val, System.Globalization.CultureInfo.InvariantCulture) > projectile.Time)
                {
                    return false;
                }
            }
            else if (condition == EffectsCondition.Condition.WhileDistanceTraveledBelow)
            {
                // Passes only when the distance traveled is strictly below the value.
                if (projectile == null || float.Parse(val, System.Globalization.CultureInfo.InvariantCulture) <= projectile.Distance)
                {
                    return false;
                }
            }
            else if (condition == EffectsCondition.Condition.AfterDistanceTraveled)
            {
                // Passes only when the distance traveled is at or above the value.
                if (projectile == null || float.Parse(val, System.Globalization.CultureInfo.InvariantCulture) > projectile.Distance)
                {
                    return false;
                }
            }
            else if (condition == EffectsCondition.Condition.WhenSelfHasBuff)
            {
                // This is the only condition that does not need a projectile, so it is the only
                // one besides an unset condition that OnPeriodically can pass; it looks up a buff
                // named by the value on the skill's player.
                if (SingletonBehaviour<BuffSystem>.Instance.FindBuff(Skill.Player, val) == null)
                {
                    return false;
                }
            }

            // The flag lets Condition2 be loaded at most once; without it the loop would keep
            // reloading Condition2 and never reach the break.
            if (!second_condition && Static.Condition2 != EffectsCondition.Condition.None)
            {
                condition = Static.Condition2;
                val = Static.ConditionValue2;
                second_condition = true;
            }
            else
            {
                break;
            }
        }

        return true;
    }

    /// <summary>
    /// Removal is delegated to the projectile itself.
    /// </summary>
    private void RemoveProjectile(Projectile projectile)
    {
        projectile.Remove();
    }

    /// <summary>
    /// Spawns the follow-up projectile named by BuffPerk, using the same row lookup as activation.
    /// </summary>
    private void SpawnProjectile(Projectile projectile, Projectile.Collision collision)
    {
        ProjectileRow projrow = StaticData.Projectiles.Data.Single(row => row.ProjectileID == Static.BuffPerk);
        CreateProjectile(projectile, collision, projrow);
    }

    /// <summary>
    /// The follow-up projectile appears at the collision point with zero velocity, belongs to the
    /// colliding projectile's player, uses the current realtime frame and lives for the row's
    /// Duration.
    /// </summary>
    private void CreateProjectile(Projectile projectile, Projectile.Collision collision, ProjectileRow projrow)
    {
        GameObject projectileAsset = ResourcesCache.Load<GameObject>(projrow.Visual);
        GameObject proj = UnityEngine.Object.Instantiate(projectileAsset, collision.Point, Quaternion.identity);
        proj.GetComponent<Projectile>().Initialize(Skill, projrow, Vector3.zero, projectile.m_player, SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame, Static.Duration, projrow.Radius);
    }

}
