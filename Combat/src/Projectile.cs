/*
 * Simulates a skill's projectile along the path given by Skill.CalculateProjectilePosition from
 * its spawn position, velocity and frame, and reports hits back to the skill. Update advances the
 * canonical state in frame-length Steps. Each Step tests the straight segment since the last
 * position against terrain and shields by raycast, against the water, and against every player's
 * active boat, then dispatches the hits in time order. A skill callback can call Remove, which
 * nulls m_projectile and ends further stepping. GetTrajectory walks the same path statically for
 * previews.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ocean.Data;

public class Projectile : MonoBehaviour
{
	public GameObject m_projectile;
	public Skill m_skill;
	private bool m_wasOverWater = false;

	public InstanceController.Player m_player;

	private Vector3 m_initialPosition;
	private Frame m_initialFrame;
	private Vector3 m_initialVelocity;
	private SyncedTime m_lifetime;
	private float m_radius;

	private ProjectileRow m_projectileData;

	private Combat.PredictorUtility m_pred;
	private PhysicsState m_canonical;
	private PhysicsState m_visual;
	private bool m_positionSmoothing;
    private bool m_isWaterFollower;
    private bool m_useLifetime;

	/// <summary>
	/// One hit found while testing a segment; Time is the fraction of the way from the segment's
	/// start to its end, so hits from the different tests sort together.
	/// </summary>
	public struct Collision
	{
		public float Time;
		public Vector3 Point;
		public Vector3 Normal;
		public CollisionType Type;
		public Boat Boat;
		public Projectile Projectile;

		/// <summary>
		/// Returns the earlier of two optional hits, or the other one when one is null; on equal
		/// times rhs wins.
		/// </summary>
		public static Collision? Pick(Collision? lhs, Collision? rhs)
		{
			if (lhs == null) return rhs;
			if (rhs == null) return lhs;
			return (lhs.Value.Time < rhs.Value.Time) ? lhs : rhs;
		}

		public static int Compare(Collision lhs, Collision rhs)
		{
			if (lhs.Time < rhs.Time)
				return -1;
			else if (lhs.Time == rhs.Time)
				return 0;
			else
				return 1;
		}
	}

	public enum CollisionType
	{
		NONE,
		TERRAIN,
        WATER,
		SHIELD,
		PLAYER_ENEMY,
		PLAYER_TEAM,
		PLAYER_SELF,
		PLAYER_TEAMMATES,
		PLAYER_OTHERS,
		PLAYER_NOT_SELF
	}

    static float OCEAN_PROJECTILE_KILL_THRESHOLD_YN = -100f;
    static float OCEAN_PROJECTILE_KILL_THRESHOLD_YP = 100f;
    static float OCEAN_PROJECTILE_KILL_THRESHOLD_XZ = 200f;


    public ProjectileRow GetProjectileData()
	{
		return m_projectileData;
	}

	public void Initialize(Skill skill, ProjectileRow projectileData, Vector3 velocity, InstanceController.Player player, Frame frame, float? lifetime, float? radius)
	{
		m_initialPosition = transform.position;
		m_initialFrame = frame;
		m_initialVelocity = velocity;
		m_projectileData = projectileData;
		m_player = player;

        m_skill = skill;
        // Records the starting water state so TestWaterCollision can detect the first change away
        // from over water.
        m_wasOverWater = SingletonBehaviour<SubdivisionWater>.Instance.isOverWater(transform.position, m_initialFrame.Time);

        if (lifetime != null)
        {
            m_useLifetime = true;
            // Lifetime is stored as an absolute expiry time; Step calls OnLifetime once its step
            // time passes it.
            m_lifetime = m_initialFrame.Time + lifetime.Value;
        }
        
		// Without a radius m_radius stays 0, and ship tests use the segment alone.
		if (radius != null)
			m_radius = radius.Value;

		// set all this stuff up if position smoothing is needed
		m_positionSmoothing = (m_projectile.GetComponent<FollowWater>() != null) && !(player.ID == InstanceController.PlayerID);
        m_isWaterFollower = (m_projectile.GetComponent<FollowWater>() != null);

		m_canonical = new PhysicsState();
		m_canonical.Position = m_initialPosition;
		m_canonical.Time = m_initialFrame.Time;
		m_canonical.Velocity = m_initialVelocity;
		m_canonical.Orientation = Mathf.Atan2(m_initialVelocity.z, m_initialVelocity.x);

		if (m_positionSmoothing)
		{
			m_visual = m_canonical;
			m_pred = new Combat.PredictorUtility();
			m_pred.AddState(m_canonical, SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame);
		}
	}

	void DrawPosition()
	{
		// Colour fades from cyan at launch to magenta after 10 seconds of flight.
		Color color = new Color(Mathf.Clamp01(Time * 0.1f), 1.0f - Mathf.Clamp01(Time * 0.1f), 1, 1);
		Debug.DrawLine(m_canonical.Position, m_canonical.Position + Vector3.up * 5.0f, color, 3.0f);
	}

	private static int? sm_terrainMask = null;
	public static int TerrainMask
	{
		get
		{
			if (sm_terrainMask != null)
				return sm_terrainMask.Value;

			// Each mask is computed on first access and then cached; terrain is the Default layer
			// bit combined with SolidNoOcclusion.
			sm_terrainMask = 1 << LayerMask.NameToLayer("Default") | LayerMask.GetMask("SolidNoOcclusion");
			return sm_terrainMask.Value;
		}
	}

	private static int? sm_shipMask = null;
	public static int ShipMask
	{
		get
		{
			if (sm_shipMask != null)
				return sm_shipMask.Value;

			sm_shipMask = LayerMask.GetMask("Ships");
			return sm_shipMask.Value;
		}
	}

	private static int? sm_shieldMask = null;
	public static int ShieldMask
	{
		get
		{
			if (sm_shieldMask != null)
				return sm_shieldMask.Value;

			sm_shieldMask = LayerMask.GetMask("Shield");
			return sm_shieldMask.Value;
		}
	}

	private static int? sm_collisionMask = null;
	public static int CollisionMask
	{
		get
		{
			if (sm_collisionMask != null)
				return sm_collisionMask.Value;

			sm_collisionMask = TerrainMask | ShipMask | ShieldMask;
			return sm_collisionMask.Value;
		}
	}

	public float Time
	{
		get { return SyncedTime.FrameFixedNow - m_initialFrame.Time; }
	}

    public float Distance { get; set; }

    Vector3 GetPosition(SyncedTime t1)
	{
		// Position depends only on the time since spawn and the initial values, so any time can be
		// evaluated directly.
		return m_skill.CalculateProjectilePosition((t1 - m_initialFrame.Time), m_initialPosition, m_initialVelocity);
	}

	void Update()
	{
		if (m_projectile == null)
			return;

		SyncedTime currentTime = SyncedTime.FrameFixedNow;
		// Catches up in frame-length steps so each tested segment stays short. Example: canonical
		// time 0 and now 2.5 frames gives Steps at 1 and 2 frames, then at 2.5.
		for (SyncedTime t1 = m_canonical.Time; currentTime - t1 > Frame.FRAME_LENGTH; t1 += Frame.FRAME_LENGTH)
		{
			Step(t1 + Frame.FRAME_LENGTH);
		}

		Step(currentTime);

        // A collision handled in Step may have removed the projectile.
        if (m_projectile == null)
            return;

        if (m_positionSmoothing)
		{
			// Re-feeds the canonical state to the smoother when more than 3 network frames have
			// passed since the last one it received.
			if (SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame - m_pred.LatestFrame > 3)
			{
				m_pred.AddState(m_canonical, SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame);
			}
			m_pred.Update(ref m_visual);
			m_projectile.transform.position = m_visual.Position;
		}
		else
		{
			m_projectile.transform.position = m_canonical.Position;
		}
	}

	private struct ProjectileState
	{
		public Vector3 Position;
		public SyncedTime Time;
	}

	void Step(SyncedTime t1)
	{
		if (m_projectile == null)
			return;

		var a = new ProjectileState();
		a.Time = m_canonical.Time;
		a.Position = m_canonical.Position;

		var b = new ProjectileState();
		b.Time = t1;
		b.Position = GetPosition(t1);

		// Water followers are tested in the y = 0 plane, matching the flattened ship position in
		// TestShipCollision.
		if (m_isWaterFollower)
		{
			a.Position.y = 0;
			b.Position.y = 0;
		}	

		m_canonical.Position = b.Position;
		m_canonical.Time = b.Time;
        Distance = (b.Position - m_initialPosition).magnitude;

		List<Collision> collisions = new List<Collision>();
		TestRayCollisions(a, b, ref collisions);
        // Water followers, held at y = 0 here, skip the water test.
        if (!m_isWaterFollower)
        {
            TestWaterCollision(a, b, ref collisions);
        }
        
		foreach (KeyValuePair<uint, InstanceController.Player> player in SingletonBehaviour<InstanceController>.Instance.Players)
			TestShipCollision(player.Value, a, b, ref collisions);

		collisions.Sort(Collision.Compare);
		float? removedAt = null;
		foreach (Collision collision in collisions)
		{
			// Once a handler removes the projectile, hits at the same fraction are still handled
			// but later ones are dropped; with hits at 0.2, 0.2 and 0.7 and removal at the first,
			// both 0.2 hits run and 0.7 does not.
			if (removedAt != null && collision.Time > removedAt.Value)
				break;
			// A single hit can arrive under several types, and each entry gets its typed handler
			// followed by OnCollision.
			if (collision.Time < 1.5f)
			{
				switch (collision.Type)
				{
				case CollisionType.TERRAIN: m_skill.OnCollisionTerrain(this, collision); break;
				case CollisionType.WATER: m_skill.OnCollisionWater(this, collision); break;
				case CollisionType.PLAYER_ENEMY: m_skill.OnCollisionEnemy(this, collision); break;
				case CollisionType.PLAYER_TEAM: m_skill.OnCollisionTeam(this, collision); break;
				case CollisionType.PLAYER_OTHERS: m_skill.OnCollisionOthers(this, collision); break;
				case CollisionType.PLAYER_SELF: m_skill.OnCollisionSelf(this, collision); break;
				case CollisionType.PLAYER_NOT_SELF: m_skill.OnCollisionNotSelf(this, collision); break;
				case CollisionType.PLAYER_TEAMMATES: m_skill.OnCollisionTeammates(this, collision); break;
				case CollisionType.SHIELD: m_skill.OnCollisionShield(this, collision); break;
				}
				m_skill.OnCollision(this, collision);

				if (m_projectile == null)
				{
					if (removedAt == null)
						removedAt = collision.Time;
					if (SingletonBehaviour<InstanceController>.Instance.DbgProjectileSim)
					{
						Debug.DrawLine(collision.Point, collision.Point + collision.Normal * 5.0f, Color.red, 3.0f);
					}
				}
			}
		}

        // Fires on each Step after expiry until the projectile is removed.
        if (m_useLifetime && m_lifetime < t1)
        {
			m_skill.OnLifetime(this, m_canonical.Position); 
		}

		if (SingletonBehaviour<InstanceController>.Instance.DbgProjectileSim)
			DrawPosition();

		if (m_projectile != null)
		{
			// Projectiles leaving the play volume (y outside -100 to 100, or |x| or |z| beyond
			// 200) are removed.
			if (b.Position.y < OCEAN_PROJECTILE_KILL_THRESHOLD_YN ||
                b.Position.y > OCEAN_PROJECTILE_KILL_THRESHOLD_YP ||
				Mathf.Abs(b.Position.x) > OCEAN_PROJECTILE_KILL_THRESHOLD_XZ ||
				Mathf.Abs(b.Position.z) > OCEAN_PROJECTILE_KILL_THRESHOLD_XZ)
			{
				Remove();
			}
		}
	}

	bool TestShipCollision(InstanceController.Player player, ProjectileState a, ProjectileState b, ref List<Collision> collisions)
	{
        // Players with no active boat, or with an inactive one, cannot be hit.
        Boat ship = player.ActiveBoat;
        if (ship == null || !ship.gameObject.activeSelf)
            return false;

        Bounds bounds = ship.HitBox;
		// Ship state at the end of the segment, with its height replaced by the water height
		// there, or by 0 for water followers.
		var shipState = ship.GetState(b.Time);             

		if (m_isWaterFollower)
		{
			shipState.Position.y = 0;
		}
		else
		{		
			shipState.Position.y = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(shipState.Position.x, shipState.Position.z, b.Time);
		}		
		
		// Moves both segment ends into the ship's local frame so the HitBox bounds can be tested
		// there.
		Vector3 point0 = Quaternion.Inverse(shipState.Rotation) * (a.Position - shipState.Position);
		Vector3 point1 = Quaternion.Inverse(shipState.Rotation) * (b.Position - shipState.Position);
		// A zero-length segment is lengthened slightly so the Ray has a direction.
		if ((point0 - point1).sqrMagnitude == 0.0f)
			point1.y += 0.01f;
		float hit = 0f;
		bool intersect = false;
		if (m_radius > 0.0f)
			intersect = intersectSphere(bounds, point0, m_radius);
		// A hit on the sphere around the segment start, along the ray, or with the end inside the
		// box all count; when the sphere test alone hits, hit stays 0 and the time is the segment
		// start.
		if (intersect || bounds.IntersectRay(new Ray(point0, point1 - point0), out hit) || bounds.Contains(point1))
		{
			// Distance along the ray divided by the segment length gives a fraction: a hit 3 units
			// into a 6-unit segment gives 0.5.
			float t = hit / (point1 - point0).magnitude;
			Vector3 dir = b.Position - a.Position;
			// Adds one entry per matching category: the own boat gives PLAYER_SELF and
			// PLAYER_TEAM; a teammate's boat gives PLAYER_OTHERS, PLAYER_NOT_SELF,
			// PLAYER_TEAMMATES and PLAYER_TEAM; an opponent's boat gives PLAYER_OTHERS,
			// PLAYER_NOT_SELF and PLAYER_ENEMY.
			if (ship.Player == m_player){
				collisions.Add(new Collision { Time = t, Point = a.Position + t * dir, Normal = dir.normalized, Type = CollisionType.PLAYER_SELF, Boat = ship, Projectile = this});
			}

			else{
				collisions.Add(new Collision { Time = t, Point = a.Position + t * dir, Normal = dir.normalized, Type = CollisionType.PLAYER_OTHERS, Boat = ship, Projectile = this});
				collisions.Add(new Collision { Time = t, Point = a.Position + t * dir, Normal = dir.normalized, Type = CollisionType.PLAYER_NOT_SELF, Boat = ship, Projectile = this});
				
				if (ship.Player.Team == m_player.Team){
					collisions.Add(new Collision { Time = t, Point = a.Position + t * dir, Normal = dir.normalized, Type = CollisionType.PLAYER_TEAMMATES, Boat = ship, Projectile = this});	
				}
			}
            
            if (ship.Player.Team == m_player.Team){
				collisions.Add(new Collision { Time = t, Point = a.Position + t * dir, Normal = dir.normalized, Type = CollisionType.PLAYER_TEAM, Boat = ship, Projectile = this});
			}

            if (ship.Player.Team != m_player.Team){
                collisions.Add(new Collision { Time = t, Point = a.Position + t * dir, Normal = dir.normalized, Type = CollisionType.PLAYER_ENEMY, Boat = ship, Projectile = this});
			}
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sums, per axis, the squared amount by which the centre lies outside the box and compares the
	/// total with the squared radius; box (0,0,0)-(1,1,1), centre (2,0.5,0.5) and radius 1 give d =
	/// 1, a hit.
	/// </summary>
	bool intersectSphere(Bounds bounds, Vector3 centre, float radius)
	{
		float d = 0.0f;
		Vector3 min = bounds.min;
		Vector3 max = bounds.max;
		for (int i = 0; i < 3; i++)
		{
			float v = centre[i];
			if (v < min[i]) { d += (min[i] - v) * (min[i] - v); }
			if (v > max[i]) { d += (v - max[i]) * (v - max[i]); }
		}
		return d <= radius * radius;
		
	}
	
	bool TestWaterCollision(ProjectileState a, ProjectileState b, ref List<Collision> collisions)
    {
        bool isOverWater = SingletonBehaviour<SubdivisionWater>.Instance.isOverWater(b.Position, b.Time);
        // Only the step where isOverWater turns from true to false reports a hit.
        if (m_wasOverWater && !isOverWater)
        {
			// Samples six points at fractions 0, 0.2 … 1 and reports the first one not over water,
			// as both WATER and PLAYER_NOT_SELF.
			for(int i = 0; i <= 5; ++i)
			{
				float t = i / 5.0f;
				Vector3 position = Vector3.Lerp(a.Position, b.Position, t);
				if(!SingletonBehaviour<SubdivisionWater>.Instance.isOverWater(position, a.Time + t*(b.Time - a.Time)))
				{
					collisions.Add(new Collision { Time = t, Point = position, Normal = Vector3.up, Type = CollisionType.WATER, Projectile = this});
					collisions.Add(new Collision { Time = t, Point = position, Normal = Vector3.up, Type = CollisionType.PLAYER_NOT_SELF, Projectile = this});
					break;
				}
			}
        }
        // Updated on every call, so the next segment compares against this one's end.
        m_wasOverWater = isOverWater;
        return false;
    }

    bool TestRayCollisions(ProjectileState a, ProjectileState b, ref List<Collision> collisions)
    {
        Vector3 delta = b.Position - a.Position;

        RaycastHit hit;
        // Only the first hit along the segment is seen; ship-layer hits add nothing here, since
        // boats are tested in TestShipCollision.
        if (Physics.Raycast(a.Position, delta, out hit, delta.magnitude, Projectile.CollisionMask))
        {
            int layerMask = 1 << hit.collider.gameObject.layer;
            if ((layerMask & Projectile.TerrainMask) != 0)
            {
                // Fraction along the segment, like the other collision times.
                float time = Vector3.Dot(hit.point - a.Position, delta) / delta.sqrMagnitude;
                collisions.Add(new Collision { Time = time, Point = hit.point, Normal = hit.normal, Type = CollisionType.TERRAIN, Projectile = this});
                collisions.Add(new Collision { Time = time, Point = hit.point, Normal = hit.normal, Type = CollisionType.PLAYER_NOT_SELF, Projectile = this});
            }

            // LINE projectiles do not register shield hits.
            if(m_projectileData.Type != ProjectileType.Type.LINE)
            {
            	if ((layerMask & Projectile.ShieldMask) != 0)
	            {
	                float time = Vector3.Dot(hit.point - a.Position, delta) / delta.sqrMagnitude;
	                collisions.Add(new Collision { Time = time, Point = hit.point, Normal = hit.normal, Type = CollisionType.SHIELD, Projectile = this});
	            }            
            }            
        }
        return false;
    }

    /// <summary>
    /// Calling again after removal does nothing; the object is destroyed only once it has no
    /// children left.
    /// </summary>
    public void Remove()
	{
		if (m_projectile != null)
		{
			EffectBehaviour effects = m_projectile.AddComponent<EffectBehaviour>();
			effects.Stop();
			m_projectile = null;
			StartCoroutine(WaitUntilDoneAndDestroy());
		}
	}

   IEnumerator WaitUntilDoneAndDestroy()
	{
		while (transform.childCount != 0)
			yield return null;

		Destroy(gameObject);
	}

	public Vector3 GetEnvironmentCollisionPoint()
	{
		Vector3 hitPoint; List<Vector3> trajectory = null; CollisionType type;
		// Uses a 1/30 s step and no trajectory list, so up to 1000 steps; returns Vector3.zero
		// when nothing is reached.
		GetTrajectory(m_skill, m_initialPosition, m_initialVelocity, 1.0f / 30.0f, ref trajectory, CollisionMask, out hitPoint, out type);
		return hitPoint;
	}

	/// <summary>
	/// Walks the path in fixed steps from now, raycasting each segment and checking the water at
	/// its end point. It returns true only for a ship-layer hit on a boat outside the local
	/// player's team. Example: step 1/30 with a list covers 300 steps, 10 seconds; without a list
	/// it covers 1000 steps, about 33 seconds.
	/// </summary>
	public static bool GetTrajectory(Skill skill, Vector3 position, Vector3 velocity, float step, ref List<Vector3> trajectory, int mask, out Vector3 hitPoint, out CollisionType type)
	{
		if(trajectory != null)
		{
			trajectory.Clear();
			trajectory.Add(position);
		}

		int shipMask = ShipMask;
		Vector3 start = position;
		SyncedTime currentTime = SyncedTime.FrameFixedNow;
		float t = 0.0f;
		int iterations = (trajectory != null) ? 300 : 1000;
		for (int i = 0; i < iterations; i++)
		{
			t += step;

			Vector3 end = skill.CalculateProjectilePosition(t, position, velocity);
			if(trajectory != null)
			{
				trajectory.Add(end);
			}
			
			Vector3 delta = end - start;

			// test if the trajectory hits something
			RaycastHit hit;
			if (Physics.Raycast(start, delta, out hit, delta.magnitude, mask))
			{
				// Hits on colliders with no parent, or whose parent has a PlayerBoat, are ignored
				// and the walk continues.
				if (hit.collider.transform.parent != null)
				{
					PlayerBoat boat = hit.collider.transform.parent.GetComponent<PlayerBoat>();
					if (!boat)
					{				
						if(trajectory != null)
						{
							trajectory[trajectory.Count - 1] = hit.point;
						}
						
						hitPoint = hit.point;
						// Any ship-layer hit is typed PLAYER_ENEMY, whatever its team.
						if ((1 << hit.collider.gameObject.layer & shipMask) != 0)
						{
							type = CollisionType.PLAYER_ENEMY;
						}
						else
						{
							type = CollisionType.TERRAIN;
						}
						return (1 << hit.collider.gameObject.layer & shipMask) != 0 && !(hit.collider.GetComponentInParent<Boat>().Player.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam);
					}
				}
			}

			// test if the trajectory has gone below the water
			if (!SingletonBehaviour<SubdivisionWater>.Instance.isOverWater(end, currentTime))
			{
				// Finds the first of ten points along the segment, at fractions 0 to 0.9, that is
				// not over water, falling back to the segment end.
				Vector3 a = start;
				Vector3 b = end;
				const int NUM_WATER_SAMPLES = 10;

				for(int j = 0; j < NUM_WATER_SAMPLES; ++j)
				{
					float k = (float)j / (float)NUM_WATER_SAMPLES;
					Vector3 pos = Vector3.Lerp(a, b, k);
					if(!SingletonBehaviour<SubdivisionWater>.Instance.isOverWater(pos, currentTime))
					{
						if(trajectory != null)
						{
							trajectory[trajectory.Count - 1] = pos;
						}
						hitPoint = pos;
						type = CollisionType.WATER;
						return false;
					}
				}

				hitPoint = b;
				type = CollisionType.WATER;
				return false;
			}

			start = end;
		}

		type = CollisionType.NONE;
		hitPoint = Vector3.zero;
		return false;
	}
}
