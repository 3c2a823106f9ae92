/*
 * Base for a boat whose subclasses supply canonical and predicted physics states. LateUpdate
 * records the canonical state every frame so GetState can interpolate past positions or
 * extrapolate later ones. Impulses are kept by frame in two histories, predicted and confirmed,
 * and looked up by frame. Awake replaces the mesh's sphere collider with a box built from HitBox,
 * and Kill swaps in a wreck model.
 */
using UnityEngine;
using System.Linq;
using System;


public abstract class Boat : MonoBehaviour
{
	public struct Impulse
	{
		public Frame Frame;
		public float Strength;
	}
	
	/// <summary>
	/// The impulse buffers hold up to 512 entries each; the physics history keeps the last 60
	/// recorded states.
	/// </summary>
	CircularBuffer<Impulse> m_predictedImpulseHistory = new CircularBuffer<Impulse>(512);
	CircularBuffer<Impulse> m_impulseHistory = new CircularBuffer<Impulse>(512);
	CircularBuffer<PhysicsState> m_physHistory = new CircularBuffer<PhysicsState>(60);

	public Impulse? PredictedImpulseForFrame(Frame frame)
	{
		return ImpulseForFrame(frame, m_predictedImpulseHistory);
	}
	public Impulse? ImpulseForFrame(Frame frame)
	{
		return ImpulseForFrame(frame, m_impulseHistory);
	}
	
	/// <summary>
	/// Search key for greaterthan; the cached delegate reads it, so ImpulseForFrame must set it
	/// before each LowerBound call.
	/// </summary>
	Frame m_frame;
	Func<Impulse, bool> greaterthanfunc;
	
	bool greaterthan(Impulse frame)
	{
		return m_frame > frame.Frame;
	}
	
	Impulse? ImpulseForFrame(Frame frame, CircularBuffer<Impulse> buf)
	{
		m_frame = frame;
		var index = buf.LowerBound(greaterthanfunc);

		// Returns null unless the found slot holds exactly the requested frame.
		if (index >= buf.Count || buf[index].Frame != frame)
		{
			return null;
		}

		return buf[index];
	}


	////////////////////////////////////////////////////////////

	public abstract PhysicsState Canonical { get; }
	public abstract PhysicsState Predicted { get; }

	protected abstract void UpdateImpl();

	public UnityEngine.Bounds HitBox { get; set; }

	public InstanceController.Player Player { get; set; }

	public GameObject MeshRoot
	{
		get
		{
			return m_meshRoot;
		}

		set
		{
			if (m_meshRoot != null)
			{
				Destroy(m_meshRoot);
			}

			m_meshRoot = value;
			m_meshRoot.transform.SetParent(transform, false);
			m_meshRoot.transform.localPosition = Vector3.zero;
		}
	}
	GameObject m_meshRoot;

	public uint ObjectId { get; set; }
	public int? HP { get; set; }

	public float Radius { get; private set; }
	public float Height { get; private set; }
	public float Bottom { get; private set; }

	public bool Dead { get; private set; }

	public ShipRow ShipRow { get; set; }

	protected virtual void Awake()
	{
		greaterthanfunc = greaterthan;
		// Reads MeshRoot and HitBox, so both need values by the time Awake runs.
		var collider = MeshRoot.GetComponent<SphereCollider>();
		Destroy(collider);

		var boxcollider = MeshRoot.AddComponent<BoxCollider>();
		boxcollider.center = HitBox.center;
		boxcollider.size = HitBox.size;

		// Height is the box top above the origin and Bottom its depth below it: center.y 0.5 with
		// extents.y 1 gives Height 1.5 and Bottom 0.5.
		Radius = Mathf.Max(HitBox.extents.x, HitBox.extents.z);
		Height = HitBox.extents.y + HitBox.center.y;
		Bottom = HitBox.extents.y - HitBox.center.y;

		// Add a kinematic rigidbody so that OnCollisionEnter{2D} events
		// are triggered properly
		MeshRoot.AddComponent<Rigidbody>().isKinematic = true;
	}

	/// <summary>
	/// Runs after Update, so it records the state that UpdateImpl produced this frame.
	/// </summary>
	private void LateUpdate()
	{
		UpdateImpl();
		m_physHistory.Add(Canonical);
	}


	public PhysicsState GetState(SyncedTime time)
	{
		// With no history, or a time after the newest sample, it extrapolates linearly from the
		// canonical state; the returned state sets only position and orientation.
		if (m_physHistory.Count == 0 || (time > (m_physHistory[-1]).Time))
		{
			// Predict
			var now = Canonical;

			return new PhysicsState()
			{
				Position = now.Position + now.Velocity * (time - now.Time),
				Orientation = Maths.WrapAngle(now.Orientation + now.AngularVelocity * (time - now.Time)),
			};
		}

		// Walks sample pairs from newest to oldest and interpolates inside the first pair that
		// brackets the time: samples at 1.0 and 1.1 with time 1.05 give normTime 0.5. A time
		// before every sample falls through to the oldest entry.
		for (var i = m_physHistory.Count; i > 1; i--)
		{
			var cur = m_physHistory[i - 2];
			var next = m_physHistory[i - 1];

			if (cur.Time <= time && time <= next.Time)
			{
				var normTime = (time - cur.Time) / (next.Time - cur.Time);
				return new PhysicsState()
				{
					Position = Vector3.Lerp(
						cur.Position,
						next.Position,
						normTime),

					Orientation = Maths.LerpAngle(
						cur.Orientation,
						next.Orientation,
						normTime),
				};
			}
		}

		return m_physHistory[0];
	}

	//////////////////////////////////////////////////
	
	public virtual void Kill(bool showExplosionEffect)
	{
		Dead = true;
		name += " (DEAD)";

		if (showExplosionEffect)
		{
			var effect = Instantiate(ResourcesCache.Load<GameObject>(ShipRow.DeathEffect), transform.position, Quaternion.identity);
			effect.AddComponent<EffectBehaviour>();
		}

		var audioTriggers = GetComponentsInChildren<Fabric.EventTrigger>();
		// Stops the sound of the first event trigger found on a child, skipping a trigger on this
		// object itself.
		foreach (var trigger in audioTriggers)
		{
			if (trigger.transform != transform)
			{
				Fabric.EventManager.Instance.PostEvent(trigger._eventName, Fabric.EventAction.StopSound);
				break;
			}
		}

		Destroy(m_meshRoot);
		m_meshRoot = Instantiate<GameObject>(ResourcesCache.Load<GameObject>(ShipRow.DeadPrefab));
		m_meshRoot.transform.SetParent(transform, false);
	}

	public Vector3 TargetPos()
	{
		return MeshRoot.transform.TransformPoint(new Vector3(0, Height * 0.5f, 0));
	}

	///////////////////////////////////////////////////////////

	public void AddPredictedImpulse(Frame frame, float strength)
	{
		m_predictedImpulseHistory.Add(new Impulse() { Frame = frame, Strength = strength });
	}
	public void AddImpulse(Frame frame, float strength)
	{
		m_impulseHistory.Add(new Impulse() { Frame = frame, Strength = strength });
	}
	
	//////////////////////////////////////////////////


	public static Bounds GetShipBounds(GameObject root)
	{
		// Starting from a zero-size box at the origin keeps the root origin inside the result.
		// Each mesh's bounds are shifted by its position relative to root, so the box is in
		// root-local space.
		var bounds = new Bounds();

		bounds = new Bounds(Vector3.zero, Vector3.zero);

		var meshes = root.GetComponentsInAllChildren<MeshFilter>();
		foreach (var mesh in meshes)
		{
			if (mesh.sharedMesh != null)
			{
				var meshBounds = mesh.sharedMesh.bounds;

				meshBounds.center += root.transform.InverseTransformPoint(mesh.transform.position);

				bounds.Encapsulate(meshBounds);
			}
		}

		return bounds;
	}
	
	Turret m_turret;
	public void ChangeWeapon(uint itemid)
	{
		if (m_turret != null)
		{
			Destroy(m_turret.gameObject);
			m_turret = null;
		}
		var row = BaseItemRow.GetRow<ItemRow>(itemid);


		// Puts the item's weapon prefab under the mesh root's "Weapon" child; m_turret stays null
		// when that child is not found.
		var weapon = LoadWeapon(row.Prefab, m_meshRoot);
		if (weapon != null)
		{
			m_turret = weapon.GetComponent<Turret>();
		}
	}
    public static GameObject LoadWeapon(string prefab, GameObject root)
    {
		if (string.IsNullOrEmpty(prefab))
		{
			// An empty prefab path falls back to the default cannon.
			prefab = "weapons/Cannon_1";
		}
		var weapons = root.transform.FindRecursive("Weapon");
		if (weapons != null)
		{
			var go = GameObject.Instantiate<GameObject>(ResourcesCache.Load<GameObject>(prefab));
			go.transform.parent = root.transform.FindRecursive("Weapon");
            // Local position, scale and rotation are reset so the weapon sits exactly on the
            // Weapon anchor.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

			return go;
		}
		else
		{
			Debug.LogWarning("Ship " + root.name + " is missing GameObject \"Weapon\"");
		}
		return null;
	}

}
