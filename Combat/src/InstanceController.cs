/*
 * Keeps the client-side state of one combat match (players, their boats, skills, buoys and ropes)
 * and updates it from server messages. Awake registers one handler per message type with
 * RealtimeConnection, seeds players from ArenaInfo on chapter maps and then sends MapReady;
 * OnDestroy removes those handlers again. Handlers find players in m_players by client id and
 * boats or objects in m_boats and m_objects by object id, instantiate prefabs for new boats, buoys
 * and ropes, and route physics updates either to the local PlayerBoat or to a Predictor. Other
 * components follow changes through the static added, removed and death events. MapData and
 * PlayerID are read in Awake, so they must be set before this component wakes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Fabric;
using Ocean;
using Ocean.Data;
using Ocean.Proto;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;
using Quaternion = UnityEngine.Quaternion;
using Resources = UnityEngine.Resources;

public class InstanceController : SingletonBehaviour<InstanceController>
{
	/// <summary>
	/// Per-client record created by AddPlayer; the stat fields are filled by OnShipStatsData, and
	/// ActiveBoat is set by OnNewBoat and cleared by OnRemoveBoat when it still points at the
	/// removed boat.
	/// </summary>
	public class Player
	{
		public uint ID;
		public string Name;
		public uint Team;

		public Boat ActiveBoat;
		public float Agility;
		public float Speed;
		public uint HP;
		public float TurretAngularVelocity;
		public float MaxTurretAngulerVelocity;
	}
	public delegate void BoatAddedAction (Boat boat);
	public delegate void PlayerAddedAction (Player player);
	public delegate void BoatRemovedAction (Boat boat);
	public delegate void PlayerRemovedAction (Player player);
	/// <summary>
	/// INITIAL is raised by OnNewBoat for a boat that arrives with no HP left, and KILLED by
	/// OnShipDeath.
	/// </summary>
	public enum DeathReason {INITIAL, KILLED};
	/// <summary>
	/// killer is null for INITIAL deaths and for ShipDeath messages that carry no source player.
	/// </summary>
	public delegate void PlayerDeathAction (DeathReason reason, Player killed, Player killer);
	
	public bool DbgRemoteHitVFX = false;
	public bool DbgProjectileSim = false;
	public bool DbgNavmeshEdges = false;
	
	public static event PlayerAddedAction OnPlayerAdded;
	public static event BoatAddedAction OnBoatAdded;
	public static event BoatRemovedAction OnBoatRemoved;
	public static event PlayerRemovedAction OnPlayerRemoved;
	public static event PlayerDeathAction OnPlayerDeath;
	
	/// <summary>
	/// Only ever set to true here, so the switch from idle to battle music happens at most once per
	/// controller.
	/// </summary>
	bool m_battleMusicPlaying = false;
	
	public static ArenaInfo ArenaInfo { get; set; }
	public static MapRow MapData { get; set; }
	public static uint PlayerID { get; set; } // use this instead of calling info.Self.client_id
	public static Vector2 WaveSpeed { get; set; }
	public static Vector2 WaveScale { get; set; }
	public static float WaveAmpShift { get; set; }
	public static float WaveAmpMult { get; set; }
	
	List<Vector3> m_debugVectors = new List<Vector3>();
	List<OBB3> m_debugOBBs = new List<OBB3>();

	/// <summary>
	/// Keyed by client id; AddPlayer replaces an existing entry rather than merging into it.
	/// </summary>
	Dictionary<uint, Player> m_players = new Dictionary<uint, Player>();
	/// <summary>
	/// Keyed by ship object id, the same id PhysUpdate, ShipDeath and visibility messages refer to.
	/// </summary>
	Dictionary<uint, Boat> m_boats = new Dictionary<uint, Boat>();
	/// <summary>
	/// Holds buoys and rope GameObjects, keyed by object id or rope id, and is searched before
	/// m_boats in GetByObjectId.
	/// </summary>
	Dictionary<uint, GameObject> m_objects = new Dictionary<uint, GameObject>();
	/// <summary>
	/// Outer key is the player's client id, inner key the skill index; inner dictionaries are
	/// created lazily in OnSkillData and emptied, not removed, by OnClearSkills.
	/// </summary>
	public Dictionary<uint, Dictionary<uint, Skill>> m_skills = new Dictionary<uint, Dictionary<uint, Skill>>();
	
	/// <summary>
	/// Read both when a SimulationMode message arrives and when the local boat is spawned, so the
	/// mode is applied whichever of the two comes first.
	/// </summary>
	SimulationMode.SimMode m_simulationMode; 
	
	/// <summary>
	/// Only the latest debug water snapshot is kept; a new snapshot destroys the previous one.
	/// </summary>
	GameObject m_waterSnapshot = null;

	public Dictionary<uint, Player> Players { get { return m_players; } }

	/// <summary>
	/// Uses the dictionary indexers, so it throws KeyNotFoundException if the local player has no
	/// skills yet or the index is absent.
	/// </summary>
	public Skill GetPlayerSkill(uint index)
	{
		return m_skills[PlayerID][index];
	}

	public uint PlayerTeam { get; private set; }
	/// <summary>
	/// Maps team 1 to 2 and every other value to 1, so a PlayerTeam of 0 (the fallback from
	/// TeamIndex) yields an enemy team of 1.
	/// </summary>
	public uint EnemyTeam {
		get {
			return (uint)(PlayerTeam == 1 ? 2 : 1);
		}
	}

	public ShipCollider ShipCollider { get; private set; }

	/// <summary>
	/// Null when the local player is not registered, has no active boat, or that boat has no
	/// PlayerBoat component.
	/// </summary>
	public PlayerBoat CurrentPlayerBoat
	{
		get {
			Player player;
			if (m_players.TryGetValue(PlayerID, out player)) {
				Boat boat = player.ActiveBoat;
				if (boat != null) {
					return boat.GetComponent<PlayerBoat>();
				}
			}
			return null;
		}
	}


	/// <summary>
	/// Returns the zero-based position of the team list containing the user, so a user in teams[1]
	/// gets 1. A null info or an unknown user also yields 0, which cannot be told apart from the
	/// first team.
	/// </summary>
	public static uint TeamIndex(ArenaInfo info, uint user_id)
	{
		if (info == null)
		{
			return 0;
		}
		for (int i = 0; i < info.teams.Count; i++)
		{
			foreach (var player in info.teams[i].players)
			{
				if (player.user_id == user_id) return (uint)i;
			}
		}
		Debug.LogWarning("player not found in any team, assigning team 0");
		return 0;
	}
	
	/// <summary>
	/// Same linear search as TeamIndex, but returns the ArenaInfo entry itself, or null when info
	/// is null or the user is not listed.
	/// </summary>
	public static ArenaInfo.Player GetPlayer(ArenaInfo info, uint user_id)
	{
		if (info == null)
		{
			return null;
		}
		for (int i = 0; i < info.teams.Count; i++)
		{
			foreach (var player in info.teams[i].players)
			{
				if (player.user_id == user_id) {
					return player;
				}
			}
		}
		Debug.LogWarning("player not found");
		return null;
	}

	/// <summary>
	/// Used for rope endpoints that are generic objects; the frame argument is ignored and the
	/// current transform position is returned.
	/// </summary>
	static readonly Rope.PredictPositionDelegate PredictPositionGeneric = (GameObject obj, Frame frame) => obj.transform.position;
	/// <summary>
	/// Used for boat rope endpoints: the given frame is replaced with the connection's current
	/// frame, and the boat's predicted position gets its y set to the water height sampled at that
	/// x and z.
	/// </summary>
	static readonly Rope.PredictPositionDelegate PredictPositionBoat = (GameObject obj, Frame frame) => {
		frame = RealtimeConnection.Instance.Frame;
		var pos = (obj.GetComponent<Boat>().Predicted.Position);
		pos.y = SubdivisionWater.Instance.SampleHeight(pos.x, pos.z, frame);
		return pos;
	};

	public override void Awake()
	{
		base.Awake();
	
		// Initial team guess from static arena data; on non-chapter maps OnSelf later overwrites
		// it with the team the server sends.
		PlayerTeam = TeamIndex(ArenaInfo, PlayerID);
		gameObject.AddComponent<AchievementsController>();
		
		RealtimeConnection.AddListener<ShowMap>(OnShowMap);
		RealtimeConnection.AddListener<Self>(OnSelf);
		RealtimeConnection.AddListener<Join>(OnJoin);
		RealtimeConnection.AddListener<Leave>(OnLeave);
		RealtimeConnection.AddListener<NewBoat>(OnNewBoat);
		RealtimeConnection.AddListener<ShipStatsData>(OnShipStatsData);
		RealtimeConnection.AddListener<RemoveBoat>(OnRemoveBoat);
		RealtimeConnection.AddListener<PhysUpdate>(OnPhysUpdate);
		RealtimeConnection.AddListener<custom_proto.ShipPhysUpdate>(OnShipPhysUpdate);
		RealtimeConnection.AddListener<InputLatency>(OnInputLatency);
		RealtimeConnection.AddListener<SkillData>(OnSkillData);
		RealtimeConnection.AddListener<ItemActivate>(OnItemActivate);
		RealtimeConnection.AddListener<HealthChange>(OnHealthChange);
		RealtimeConnection.AddListener<NewBuff>(OnNewBuff);
		RealtimeConnection.AddListener<BuffDurationChanged>(OnBuffDurationChanged);
		RealtimeConnection.AddListener<BuffEnded>(OnBuffEnded);
		RealtimeConnection.AddListener<ShipDeath>(OnShipDeath);
		RealtimeConnection.AddListener<VisibilityGained>(OnVisibilityGained);
		RealtimeConnection.AddListener<VisibilityLost>(OnVisibilityLost);
		RealtimeConnection.AddListener<DebugVecs>(OnDebugVecs);
		RealtimeConnection.AddListener<DebugLines>(OnDebugLines);
		RealtimeConnection.AddListener<DebugOBBs>(OnDebugOBBs);
		RealtimeConnection.AddListener<DebugBulletTrajectory>(OnDebugBulletTrajectory);
		RealtimeConnection.AddListener<DebugWaterSnapshot>(OnDebugWaterSnapshot);
		RealtimeConnection.AddListener<NewObject>(OnNewObject);
		RealtimeConnection.AddListener<RemoveObject>(OnRemoveObject);
		RealtimeConnection.AddListener<SimulationMode>(OnSimulationMode);
		RealtimeConnection.AddListener<ClearSkills>(OnClearSkills);
		RealtimeConnection.AddListener<NewRope>(OnNewRope);
		RealtimeConnection.AddListener<RopeDestroyed>(OnRopeDestroyed);
		RealtimeConnection.AddListener<ProjectileDestroy>(OnProjectileDestroy);
		RealtimeConnection.AddListener<ProjectileCreate>(OnProjectileCreate);
		RealtimeConnection.AddListener<SelectedWeapon>(OnSelectedWeapon);
		RealtimeConnection.AddListener<Ocean.Proto.Projectile>(OnProjectile);
		RealtimeConnection.AddListener<SyncPhys>(OnSyncPhys);
		RealtimeConnection.AddListener<Ocean.Proto.ServerMaintenance>(OnServerMaintenance);
		RealtimeConnection.AddListener<ActiveShipChanged>(OnActiveShipChanged);
		RealtimeConnection.AddListener<ActiveWeaponChanged>(OnActiveWeaponChanged);

		// On chapter maps the player list comes only from ArenaInfo, and OnSelf, OnJoin and
		// OnLeave return early without changing it.
		if (MapData.Type == MapType.Type.CHAPTER)
		{
			for (int team = 0; team < ArenaInfo.teams.Count; team++)
			{
				for (int i = 0; i < ArenaInfo.teams[team].players.Count; i++)
				{
					AddPlayer(ArenaInfo.teams[team].players[i].user_id, ArenaInfo.teams[team].players[i].name, (uint)team);
				}
			}
		}

		SkillSystem.ResetGlobalCooldown();

		if (MapData.Type != MapType.Type.TUTORIAL)
		{
			// Effects are preloaded on every map except the tutorial; OnDestroy releases them
			// unconditionally.
			SkillSystem.PreloadEffects();
		}

		ShipCollider = new ShipCollider();
		
		// Sent last, so every handler above is already registered when the server is told the map
		// is ready.
		RealtimeConnection.Send<MapReady>();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		
		// Drops every handler registered by this instance, so a destroyed controller receives no
		// further messages.
		RealtimeConnection.RemoveListenersForTarget(this);
		
		SkillSystem.ReleaseEffects();
	}

	void OnDebugVecs(DebugVecs msg)
	{
		// Replaces the whole point set each time; OnDrawGizmos draws it.
		m_debugVectors = msg.values.Select(v => v.ToUnity()).ToList();
	}

	void OnDebugLines(DebugLines msg)
	{
		foreach (var line in msg.values)
		{
			// Each server debug line stays visible for one second.
			Debug.DrawLine(line.a.ToUnity(), line.b.ToUnity(), Color.yellow, 1);
		}
	}
	
	void OnDebugOBBs(DebugOBBs msg)
	{
		m_debugOBBs = msg.values;
	}
	
	void OnDebugBulletTrajectory(DebugBulletTrajectory msg) {
		Debug.DrawLine(msg.line.a.ToUnity(), msg.line.b.ToUnity(), default(Color).FromU32(msg.colour), msg.duration, true);
	}
	
	/// <summary>
	/// Advances the water surface to the message's frame time and moves the mesh returned by
	/// StealMesh into a new GameObject with a diffuse material and the water's position, rotation
	/// and lossy scale.
	/// </summary>
	void OnDebugWaterSnapshot(DebugWaterSnapshot msg) {
		var water = SubdivisionWater.Instance;
		
		var frame = RealtimeConnection.Instance.MakeFrame(msg.frame);
		water.updateForTime(frame.Time.SecondsWrapped);
		var originalMesh = SubdivisionWater.Instance.StealMesh();
	
		var go = new GameObject();
		var mf = go.AddComponent<MeshFilter>();
		mf.mesh = originalMesh;
		var mr = go.AddComponent<MeshRenderer>();
		mr.material = new Material(Shader.Find("Diffuse"));
	
		go.transform.position = SingletonBehaviour<SubdivisionWater>.Instance.gameObject.transform.position;
		go.transform.rotation = SingletonBehaviour<SubdivisionWater>.Instance.gameObject.transform.rotation;
		go.transform.localScale = SingletonBehaviour<SubdivisionWater>.Instance.gameObject.transform.lossyScale;
		
		if (m_waterSnapshot != null) {
			Destroy(m_waterSnapshot);
		}
		m_waterSnapshot = go;
	}
	
	void OnNewObject(NewObject msg)
	{
		// Only object type 2 spawns anything; other types are not recorded, so later PhysUpdate or
		// RemoveObject messages for their ids find nothing.
		switch (msg.object_type) {
		case 2: // buoy
			var go = Instantiate(Resources.Load<GameObject>("prefabs/Buoy"), msg.initial_position.ToUnity(), Quaternion.identity);
			m_objects[msg.object_id] = go;
			// The predictor's starting frame comes from the message's initial frame id, not from
			// the current frame.
			go.GetComponent<Predictor>().RecvFrame = RealtimeConnection.Instance.MakeFrame(msg.initial_frame_id);
			break;
		default: break;
		}
	}
	
	void OnRemoveObject(RemoveObject msg)
	{
		GameObject go;
		// Unknown ids are ignored without logging.
		if (m_objects.TryGetValue(msg.object_id, out go))
		{
			Destroy(go);
			m_objects.Remove(msg.object_id);
		}
	}
	
	void OnSimulationMode(SimulationMode msg)
	{
		m_simulationMode = msg.mode;
		
		var boat = CurrentPlayerBoat;
		if (boat != null)
		{
			// Only the local boat's flag changes: it becomes input driven in Full mode and stops
			// being input driven in any other mode.
			boat.InputDriven = msg.mode == SimulationMode.SimMode.Full;
		}
	}
	
	/// <summary>
	/// Points are drawn as tiny spheres. For each box the three loops over -1 and +1 give eight
	/// sign combinations, one line from the centre to each corner; for example (-1,-1,-1) reaches
	/// centre plus orientation times (-extent.x, -extent.y, -extent.z).
	/// </summary>
	void OnDrawGizmos()
	{
		if (m_debugVectors != null)
		{
			foreach (var v in m_debugVectors)
			{
				Gizmos.DrawSphere(v, 0.005f);
			}
		}
		
		if (m_debugOBBs != null)
		{
			foreach (var o in m_debugOBBs)
			{
				var center = o.aabb.centre.ToUnity();
				for (int x = -1; x <= 1; x += 2)
				{
					for (int y = -1; y <= 1; y += 2)
					{
						for (int z = -1; z <= 1; z += 2)
						{
							var p = center + o.orientation.ToUnity() * new Vector3(x * o.aabb.extent.x, y * o.aabb.extent.y, z * o.aabb.extent.z);
							Debug.DrawLine(center, p, Color.cyan);
						}
					}
				}
			}
		}
	}

	void OnShowMap(ShowMap msg)
	{
		LoadingScreen.Remove();
	}

	/// <summary>
	/// Sets the local identity (name, infamy, client id, team), registers the local player and
	/// stores the name in GroupController's name cache; skipped on chapter maps, where ArenaInfo
	/// already supplied the players.
	/// </summary>
	void OnSelf(Self msg)
	{
		if (MapData.Type == MapType.Type.CHAPTER) 
		{
			return;
		}
		
		PlayerName.Name = msg.username;
		Captain.Infamy = msg.infamy;
		PlayerID = msg.client_id;
		PlayerTeam = msg.team;
		AddPlayer(msg.client_id, msg.username, msg.team);
		GroupController.KnownUserNames[msg.client_id] = msg.username;
	}

	void OnJoin(Join msg)
	{
		if (MapData.Type == MapType.Type.CHAPTER)
		{
			return;
		}
		
		AddPlayer(msg.client_id, msg.username, msg.team);
	}

	/// <summary>
	/// A duplicate id is logged but still overwritten with a fresh Player, which drops the old
	/// stats and ActiveBoat, and OnPlayerAdded fires again.
	/// </summary>
	void AddPlayer(uint id, string username, uint team)
	{
		if (m_players.ContainsKey(id))
		{
			Debug.LogError(string.Format("Player with ID {0} already exists! Old name: {1} New name: {2}",
				id, m_players[id].Name, username));
		}

		Player player = new Player();
		player.ID = id;
		player.Name = username;
		player.Team = team;

		m_players[id] = player;
		
		if (OnPlayerAdded != null)
		{
			OnPlayerAdded(player);
		}
	}

	void OnLeave(Leave msg)
	{
		// The existence check runs before the chapter check, so an unknown id is logged on every
		// map type, while known players are never removed on chapter maps.
		if (!m_players.ContainsKey(msg.client_id))
		{
			Debug.LogError(string.Format("Removing player who does not exist! ID: {0}", msg.client_id));
			return;
		}
		
		if (MapData.Type == MapType.Type.CHAPTER) {
			return;
		}

		// Listeners get the player before it is removed; the player's boats are left in m_boats
		// and are not destroyed here.
		if (OnPlayerRemoved != null)
			OnPlayerRemoved(m_players[msg.client_id]);
		m_players.Remove(msg.client_id);
	}

	/// <summary>
	/// Needs a registered player and an unused object id. The local player's boat uses the
	/// PlayerBoat prefab and every other boat uses RemoteBoat.
	/// </summary>
	void OnNewBoat(NewBoat msg)
	{
		if (!m_players.ContainsKey(msg.client_id))
		{
			Debug.LogError(string.Format("Adding boat to player who does not exist! ID: {0}", msg.client_id));
			return;
		}

		if (m_boats.ContainsKey(msg.object_id))
		{
			Debug.LogError(string.Format("Boat with ID {0} already exists for player {1}!", msg.object_id, msg.client_id));
			return;
		}

		GameObject boatPrefab = msg.client_id == PlayerID ? 
				Resources.Load<GameObject>("prefabs/PlayerBoat") : 
				Resources.Load<GameObject>("prefabs/RemoteBoat");

		var boatClone = Instantiate(boatPrefab, msg.position.ToUnity(), Maths.QuatAngleAxis(msg.direction, Vector3.up));
		// Outside the tutorial the local boat loses its PlayerIndicatorController.
		if (MapData.Type != MapType.Type.TUTORIAL)
		{
			if (msg.client_id == PlayerID)
			{
				Destroy(boatClone.GetComponent<PlayerIndicatorController>());
			}
		}

		boatClone.name = string.Format("{0} (ClientID: {1} ShipID: {2})", m_players[msg.client_id].Name, msg.client_id, msg.object_id);
		var boat = boatClone.GetComponent<Boat>();

		boat.Player = m_players[msg.client_id];

		if (msg.client_id == PlayerID)
		{
			// The local boat comes from the PlayerBoat prefab, whose Boat component is cast to
			// PlayerBoat here to set input mode and starting frame.
			var pb = boat as PlayerBoat;
			pb.InputDriven = m_simulationMode == SimulationMode.SimMode.Full;	
			pb.SetInitialFrame(RealtimeConnection.Instance.Frame);
		}

		var hitBox = new Bounds();
		hitBox.center = msg.hitbox.centre.ToUnity();
		hitBox.extents = msg.hitbox.extent.ToUnity();
		boat.HitBox = hitBox;
		var shipRow = BaseItemRow.GetRow<ShipRow>(msg.boat_item);
		boat.ShipRow = shipRow;

		// Falls back to the ships/Stinky_1 prefab when Resources.Load finds nothing at the row's
		// prefab path.
		boat.MeshRoot = Instantiate(Resources.Load<GameObject>(shipRow.Prefab)
			?? Resources.Load<GameObject>("ships/Stinky_1"));

		boat.ObjectId = msg.object_id;
		// Without a health field HP stays as the prefab left it until OnShipStatsData sets it.
		if (msg.healthSpecified)
		{
			boat.HP = (int)msg.health;
		}
		
		m_boats[msg.object_id] = boat;
		// The newest boat becomes the player's active boat even if an older one is still in
		// m_boats.
		m_players[msg.client_id].ActiveBoat = boat;

		if (msg.weapon_item_idSpecified)
		{
			boat.ChangeWeapon(msg.weapon_item_id);
		}

		// Boats not on the local team start inactive and are shown by OnVisibilityGained.
		boatClone.SetActive(m_players[msg.client_id].Team == PlayerTeam);
		
		if (OnBoatAdded != null)
		{
			OnBoatAdded(boat);
		}

		// The intro camera is added only to the local boat and only when a spawn point is given.
		if (msg.spawn_point_idSpecified && msg.client_id == PlayerID)
		{
			IntroCameraController cc = boatClone.AddComponent<IntroCameraController>();
			cc.SetSpawnPointID(msg.spawn_point_id);
		}
		
		// A boat spawned with HP at or below zero is killed at once via Kill(false), reported as
		// an INITIAL death with no killer, and for the local player the HUD drops its boat
		// reference.
		if (boat.HP.HasValue && boat.HP.Value <= 0)
		{
			boat.Kill(false);
			if (OnPlayerDeath != null)
			{
				OnPlayerDeath(DeathReason.INITIAL, boat.Player, null);
			}
			if (boat.Player.ID == PlayerID && SingletonBehaviour<CombatHUD>.Instance != null)
			{
				SingletonBehaviour<CombatHUD>.Instance.SetPlayerBoat(null);
			}
		}
	}

	/// <summary>
	/// Copies the server's stats onto the Player record. Player.HP also becomes the upper bound
	/// OnHealthChange clamps to.
	/// </summary>
	void OnShipStatsData(ShipStatsData msg)
	{
		if (!m_players.ContainsKey(msg.id))
		{
			Debug.LogError(string.Format("ShipStatsData received for player who does not exist! ID: {0}", msg.id));
			return;
		}

		m_players[msg.id].Speed = msg.speed;
		m_players[msg.id].Agility = msg.agility;
		m_players[msg.id].HP = msg.hp;
		m_players[msg.id].TurretAngularVelocity = msg.turret_angular_velocity;
		m_players[msg.id].MaxTurretAngulerVelocity = msg.max_turret_angular_velocity;

		var boat = m_players[msg.id].ActiveBoat;
		if (boat != null)
		{
			var hb = boat.GetComponent<Boat>();
			// An unset HP takes the stat value; a set HP is only ever lowered. A boat at 80 with
			// stat HP 100 stays at 80, while a boat at 120 drops to 100.
			if (hb.HP == null) {
				hb.HP = (int)msg.hp;
			} else {
				hb.HP = Mathf.Min(hb.HP.Value, (int)msg.hp);
			}
		}
	}

	/// <summary>
	/// Inner dictionaries are emptied but kept, so a later SkillData makes the count 1 again and
	/// re-triggers the weapon switch in OnSkillData.
	/// </summary>
	void OnClearSkills(ClearSkills msg)
	{
		if (SingletonBehaviour<CombatSkills>.Instance != null)
		{
			SingletonBehaviour<CombatSkills>.Instance.ClearSkills();
		}
		
		foreach (var skills in m_skills)
		{
			skills.Value.Clear();
		}
	}

	GameObject GetByObjectId(uint id)
	{
		Rope.PredictPositionDelegate p;
		return GetByObjectId(id, out p);
	}

	/// <summary>
	/// Checks m_objects before m_boats and returns the matching position predictor alongside; both
	/// outputs are null when neither holds the id.
	/// </summary>
	GameObject GetByObjectId(uint id, out Rope.PredictPositionDelegate res)
	{
		GameObject go;
		if (m_objects.TryGetValue(id, out go))
		{
			res = PredictPositionGeneric;
			return go;
		}

		Boat boat;
		if (m_boats.TryGetValue(id, out boat))
		{
			res = PredictPositionBoat;
			return boat.gameObject;
		}

		res = null;
		return null;
	}

	void OnNewRope(NewRope msg)
	{
		var ropeObj = Instantiate(Resources.Load<GameObject>("prefabs/Rope"));
		// Registered before the endpoints are resolved; the same assignment is repeated at the
		// end.
		m_objects[msg.rope_id] = ropeObj;

		var rv = ropeObj.GetComponent<RopeVisual>();
		var rope = rv.Rope = new Rope();
		// Each endpoint gets both its GameObject and the predictor that matches its kind (generic
		// object or boat).
		rope.Source.Object = GetByObjectId(msg.source_id, out rope.Source.PredictPosition);
		rope.Target.Object = GetByObjectId(msg.target_id, out rope.Target.PredictPosition);
		rope.Source.Mass = msg.@params.source_mass;
		rope.Target.Mass = msg.@params.target_mass;
		rope.PullStrength = msg.@params.pull_strength;
		rope.StartFrame = RealtimeConnection.Instance.MakeFrame(msg.start_time);
		rope.EndFrame = RealtimeConnection.Instance.MakeFrame(msg.end_time);

		// get player boat by checking endpoints
		var pb = rope.Source.Object.GetComponent<PlayerBoat>() ?? rope.Target.Object.GetComponent<PlayerBoat>();
		// The rope is handed to the local PlayerBoat only when one of its ends carries that
		// component.
		if (pb != null) pb.AddRope(rope);
		
		m_objects[msg.rope_id] = ropeObj;
	}

	void OnRopeDestroyed(RopeDestroyed msg)
	{
		GameObject ropeObj;
		if (m_objects.TryGetValue(msg.rope_id, out ropeObj))
		{
			// Unity's overloaded comparison treats an already destroyed GameObject as null, so
			// only a live rope is stamped.
			if (ropeObj != null)
			{
				var rv = ropeObj.GetComponent<RopeVisual>();
				var rope = rv.Rope;
				// The rope object is not destroyed here; it only learns the frame it was destroyed
				// at, and the id is dropped from m_objects.
				rope.DestroyedFrame = RealtimeConnection.Instance.MakeFrame(msg.destroy_frame);
			}
			m_objects.Remove(msg.rope_id);
		}
	}

	/// <summary>
	/// Spawns projectiles only when the owner is known and has a skill at the given index; every
	/// effect of that skill whose id matches the message creates one projectile at the message
	/// position.
	/// </summary>
	void OnProjectile(Ocean.Proto.Projectile msg)
	{
		uint client_id = msg.owner_id;
		uint skillindex = msg.skill_id;
		uint effectid = msg.effect_id;

		Player owner = null;
		if (m_players.TryGetValue(client_id, out owner))
		{
			if (!m_skills.ContainsKey(owner.ID)) return;
			
			Skill sk = null;

			if (m_skills[client_id].TryGetValue(skillindex, out sk))
			{
				for (int i = 0; i < sk.Effects.Length; ++i)
				{
					Effect effect = sk.Effects[i];
					
					if (effect.Dynamic.effect_id == effectid)
					{
						float? delay = null;

						// The remaining frame count becomes a delay: at frame 100 with expiration
						// 130, PlusFrames(30) gives the end time and the delay is that end minus
						// now. Without an expiration frame the delay stays null.
						if (msg.expiration_frameSpecified)
						{
							var endTime = SyncedTime.Now.PlusFrames((int)(msg.expiration_frame - SyncedTime.Now.Frame.Id));
							delay = endTime - SyncedTime.Now;
						}

						// The effect's BuffPerk string names the projectile row; Single throws
						// unless exactly one row has that ProjectileID.
						string projectile = StaticData.Effects.Data[(int)msg.effect_id].BuffPerk;
						var projectileRow = StaticData.Projectiles.Data.Single(row => row.ProjectileID == projectile);

						effect.CreateProjectile(msg.position.ToUnity(), owner, SyncedTime.Now.Frame,
							projectileRow, Vector3.zero, delay);
					}
				}
			}
		}
	}

	/// <summary>
	/// Registers the projectile with BuffSystem keyed by userdata (flag true) or activation
	/// sequence (flag false); with neither field the message has no effect.
	/// </summary>
	void OnProjectileCreate(ProjectileCreate msg)
	{
		var effect = StaticData.Effects.Data[(int)msg.effect_id].BuffPerk;
		if (msg.userdataSpecified)
			SingletonBehaviour<BuffSystem>.Instance.RegisterProjectile(effect, msg.id, msg.userdata, true);
		else if (msg.activation_sequenceSpecified)
			SingletonBehaviour<BuffSystem>.Instance.RegisterProjectile(effect, msg.id, msg.activation_sequence, false);
	}

	void OnProjectileDestroy(ProjectileDestroy msg)
	{
		SingletonBehaviour<BuffSystem>.Instance.ProjectileRemoved(msg.id);
	}
	
	/// <summary>
	/// Stores the skill under player and index, replacing any earlier skill at that index, and also
	/// passes the local player's skills to CombatSkills.
	/// </summary>
	void OnSkillData(SkillData msg)
	{
		if (!m_players.ContainsKey(msg.player_id))
		{
			Debug.LogError(string.Format("SkillData received for player who does not exist! ID: {0}", msg.player_id));
			return;
		}

		Skill sk = new Skill(msg);

		if (!m_skills.ContainsKey(msg.player_id))
		{
			m_skills[msg.player_id] = new Dictionary<uint, Skill>();
		}
		m_skills[msg.player_id][msg.index] = sk;

		if (msg.player_id == PlayerID && SingletonBehaviour<CombatSkills>.Instance != null)
		{
			SingletonBehaviour<CombatSkills>.Instance.AddSkill(sk);
		}
		
		// When this is the only skill the player has, the active boat is switched to its weapon;
		// after OnClearSkills the next skill does this again.
		if (m_skills[msg.player_id].Count == 1)
		{
			m_players[msg.player_id].ActiveBoat.ChangeWeapon(m_skills[msg.player_id][msg.index].Dynamic.item_type_id);
		}
	}
	
	void OnSelectedWeapon(SelectedWeapon msg)
	{
		if (!m_players.ContainsKey(msg.player_id))
		{
			Debug.LogError(string.Format("SkillData received for player who does not exist! ID: {0}", msg.player_id));
			return;
		}

		var player = m_players[msg.player_id];
		
		// The weapon change is skipped when the player has no boat or the boat is dead.
		if (player.ActiveBoat != null && !player.ActiveBoat.Dead)
		{
			player.ActiveBoat.ChangeWeapon(m_skills[msg.player_id][msg.index].Dynamic.item_type_id);
		}
	}

	/// <summary>
	/// The local boat takes the update as an authoritative override; other boats, then other
	/// objects, pass it to their Predictor, which needs frame to have a value. Unknown ids are
	/// ignored.
	/// </summary>
	void OnPhysUpdate(PhysUpdate pu, Frame? frame)
	{
		var playerBoat = CurrentPlayerBoat;
		if (playerBoat != null && pu.object_id == playerBoat.ObjectId)
		{
			playerBoat.OverridePhysicsState(pu);
		}
		else
		{
			Boat boat;
			if (m_boats.TryGetValue(pu.object_id, out boat))
			{
				boat.GetComponent<Predictor>().OnPhysUpdate(pu, frame.Value);
			}
			else
			{
				GameObject obj;
				if (m_objects.TryGetValue(pu.object_id, out obj))
				{
					obj.GetComponent<Predictor>().OnPhysUpdate(pu, frame.Value);
				}
			}
		}
	}

	/// <summary>
	/// The frame argument is not used; the frame comes from the message's own frame field. Unlike
	/// OnPhysUpdate, ids in m_objects are not checked.
	/// </summary>
	void OnShipPhysUpdate(custom_proto.ShipPhysUpdate msg, Frame? frame)
	{
		var playerBoat = CurrentPlayerBoat;
		if (playerBoat != null && msg.ship == playerBoat.ObjectId)
		{
			playerBoat.OverridePhysicsState(msg, RealtimeConnection.Instance.MakeFrame(msg.frame_TEMP_TODO_REMOVE));
		}
		else
		{
			Boat boat;
			if (m_boats.TryGetValue(msg.ship, out boat))
			{
				boat.GetComponent<Predictor>().OnPhysUpdate(msg, RealtimeConnection.Instance.MakeFrame(msg.frame_TEMP_TODO_REMOVE), false);
			}
		}
	}

	void OnInputLatency(InputLatency msg, Frame? frame)
	{
		Boat boat;
		if (m_boats.TryGetValue(msg.object_id, out boat)) {
			// Latency applies only to boats that are PlayerBoat instances; remote boats ignore the
			// message.
			if (boat is PlayerBoat) {
				((PlayerBoat)boat).SetInputLatency((int) msg.latency, msg.from_frame);
				Debug.Log("Set input latency = " + msg.latency);
			}
		}
	}

	void OnRemoveBoat(RemoveBoat msg)
	{
		if (!m_boats.ContainsKey(msg.object_id))
		{
			Debug.LogError(string.Format("RemoveBoat received for boat which does not exist! ID: {0}", msg.object_id));
			return;
		}

		Boat boat = m_boats[msg.object_id];
		// Listeners are notified while the boat is still in m_boats and not yet destroyed.
		if (OnBoatRemoved != null)
		{
			OnBoatRemoved(boat);
		}

		m_boats.Remove(msg.object_id);

		// The player's ActiveBoat is cleared only when it still points at this boat, so a newer
		// boat stays active.
		if (m_players[boat.Player.ID].ActiveBoat == boat)
		{
			m_players[boat.Player.ID].ActiveBoat = null;
		}

		Destroy(boat.gameObject);
	}

	void OnShipDeath(ShipDeath msg)
	{
		Boat boat;
		if (!m_boats.TryGetValue(msg.ship_id, out boat))
		{
			Debug.LogError(string.Format("ShipDeath received for boat which does not exist! ID: {0}", msg.ship_id));
			return;
		}

		// Unlike the spawn-time kill in OnNewBoat, this passes true to Kill.
		boat.Kill(true);
		if (boat.Player.ID == PlayerID && SingletonBehaviour<CombatHUD>.Instance != null)
		{
			SingletonBehaviour<CombatHUD>.Instance.SetPlayerBoat(null);
		}
		if (OnPlayerDeath != null)
		{
			// The killer is looked up only when the message names a source player; otherwise
			// listeners receive null.
			OnPlayerDeath(DeathReason.KILLED, boat.Player, msg.source_playerSpecified ? m_players[msg.source_player] : null);
		}
	}

	void OnItemActivate(ItemActivate msg)
	{
		if (!m_players.ContainsKey(msg.player_id))
		{
			Debug.LogError(string.Format("ItemActivate received for player who does not exist! ID: {0}", msg.player_id));
			return;
		}

		// The cooldown end is applied before OnActivate runs, so activation sees the new cooldown.
		var skill = m_skills[msg.player_id][msg.skill_index];
		skill.SetCooldownFromEnd(msg.cooldown_end);
		skill.OnActivate(m_players[msg.player_id], msg.position.ToUnity(), msg.velocity.ToUnity(), msg.gravity, RealtimeConnection.Instance.MakeFrame(msg.timestamp), msg);

		if (msg.userdataSpecified)
			SingletonBehaviour<BuffSystem>.Instance.RegisterSkillActivation(msg.player_id, skill, msg.userdata, true);
		else if (msg.activation_sequenceSpecified)
			SingletonBehaviour<BuffSystem>.Instance.RegisterSkillActivation(msg.player_id, skill, msg.activation_sequence, false);

		if (msg.player_id == PlayerID)
		{
			// Only the local player's activations restart the global cooldown, measured from the
			// activation timestamp.
			SkillSystem.SetGlobalCooldownFromBegin(msg.timestamp);
		}
	}

	/// <summary>
	/// Unknown boats are ignored. HP is clamped to between 0 and the player's stat HP: 50 with -70
	/// gives 0, and 90 with +30 and a max of 100 gives 100.
	/// </summary>
	void OnHealthChange(HealthChange msg)
	{
		Boat boat;
		if (!m_boats.TryGetValue(msg.object_id, out boat))
		{
			return;
		}
		
		boat.HP = (int)Mathf.Clamp(boat.HP.Value + msg.amount, 0, boat.Player.HP);

		if (msg.amount < 0 && EventManager.Instance != null)
		{
			// Damage below ShipRow.HP times BigDamageThreshold uses the small-damage event; with
			// 1000 HP and a 0.1 threshold, 99 damage is small and 100 is big.
			var damagedId = -1f * msg.amount < boat.ShipRow.HP * SingletonPersistentBehaviour<AudioSettings>.Instance.BigDamageThreshold ?
				SingletonPersistentBehaviour<AudioSettings>.Instance.SmallDamageEvent : SingletonPersistentBehaviour<AudioSettings>.Instance.BigDamageEvent;
		
			if (!string.IsNullOrEmpty(damagedId))
			{
				EventManager.Instance.PostEvent(damagedId, boat.gameObject);
			}
			
			// The first damage seen switches the music from combat idle to battle, once per
			// controller.
			if (!m_battleMusicPlaying)
			{
				EventManager.Instance.PostEvent(SingletonPersistentBehaviour<AudioSettings>.Instance.MusicCombatIdleEvent, EventAction.StopSound);
				EventManager.Instance.PostEvent(SingletonPersistentBehaviour<AudioSettings>.Instance.MusicCombatBattleEvent);
				m_battleMusicPlaying = true;
			}
		}
	}

	void OnNewBuff(NewBuff msg)
	{
		// Start and end frames come from the message: start 200 with duration 50 gives an end at
		// frame 250.
		var startTime = RealtimeConnection.Instance.MakeFrame(msg.start_time);
		var endTime = RealtimeConnection.Instance.MakeFrame(msg.start_time + msg.duration);
		uint player = msg.target_player;
		// The skill is looked up under the source player when one is named, otherwise under the
		// target; it stays null when that index is absent.
		if (msg.source_playerSpecified) player = msg.source_player;
		Skill skill = null;
		if (m_skills[player].ContainsKey(msg.skill_index))
			skill = m_skills[player][msg.skill_index];
		uint effectId = msg.effect_id;
		uint buffId = msg.id;
		var source = msg.source_playerSpecified ? m_players[msg.source_player] : null;
		var target = m_players[msg.target_player];
		var targetBoat = (target != null) ? target.ActiveBoat : null;
		var sourceBoat = (source != null)? source.ActiveBoat : null;
		// The boats passed on are each player's current ActiveBoat and can be null.
		SingletonBehaviour<BuffSystem>.Instance.NewBuff(buffId, skill, effectId, startTime, endTime, targetBoat, sourceBoat);
	}

	void OnBuffDurationChanged(BuffDurationChanged msg)
	{
		SingletonBehaviour<BuffSystem>.Instance.BuffDurationChanged(msg.id, RealtimeConnection.Instance.MakeFrame(msg.end_time));
	}

	void OnBuffEnded(BuffEnded msg)
	{
		SingletonBehaviour<BuffSystem>.Instance.BuffRemoved(msg.id);
	}

	void OnVisibilityGained(VisibilityGained msg)
	{
		Boat boat;
		if (!m_boats.TryGetValue(msg.ship_id, out boat))
		{
			Debug.LogError(string.Format("VisibilityGained received for boat which does not exist! ID: {0}", msg.ship_id));
			return;
		}

		// Hidden boats (other teams at spawn or after VisibilityLost) are reactivated before any
		// state is applied.
		boat.gameObject.SetActive(true);

		if (msg.ship_phys_updateSpecified)
		{
			var predictor = boat.GetComponent<Predictor>();
			var pu = new custom_proto.ShipPhysUpdate();
			// The embedded bytes are decoded into a ShipPhysUpdate and applied with the message
			// timestamp, passing true where ordinary ship updates pass false.
			pu.decode(msg.ship_phys_update, 0, msg.ship_phys_update.Length);
			predictor.OnPhysUpdate(pu, RealtimeConnection.Instance.MakeFrame(msg.timestamp), true);
		}
	}

	void OnVisibilityLost(VisibilityLost msg)
	{
		Boat boat;
		if (!m_boats.TryGetValue(msg.ship_id, out boat))
		{
			Debug.LogError(string.Format("VisibilityLost received for boat which does not exist! ID: {0}", msg.ship_id));
			return;
		}

		// Only deactivates the GameObject; the boat stays in m_boats and keeps receiving updates.
		boat.gameObject.SetActive(false);
	}

	/// <summary>
	/// Applies the sync state through OnShipPhysUpdate (which takes its frame from the decoded
	/// update), acknowledges the frame, then feeds the local boat's predictor with the sync frame
	/// and makes the boat send its own physics update.
	/// </summary>
	void OnSyncPhys(SyncPhys msg)
	{
		var pu = new custom_proto.ShipPhysUpdate();
		pu.decode(msg.ship_phys_update, 0, msg.ship_phys_update.Length);
		var frame = RealtimeConnection.Instance.MakeFrame(msg.frame);

		OnShipPhysUpdate(pu, frame);

		RealtimeConnection.Send(new AckSyncPhys { frame = msg.frame });

		var playerBoat = CurrentPlayerBoat;
		if (playerBoat != null)
		{
			var predictor = playerBoat.GetComponent<Predictor>();
			if (predictor != null)
			{
				predictor.OnPhysUpdate(pu, frame, true);
			}

			playerBoat.SendPhysicsUpdate(true);
		}
	}

	void OnServerMaintenance(Ocean.Proto.ServerMaintenance msg)
	{
		ServerMaintenance.Show(msg);
	}

	/// <summary>
	/// Swaps the active boat's ShipRow and instantiates the new ship mesh with the same fallback as
	/// OnNewBoat; requires the player to have an active boat.
	/// </summary>
	void OnActiveShipChanged(ActiveShipChanged msg)
	{
		if (!m_players.ContainsKey(msg.player))
		{
			Debug.LogError(string.Format("ActiveShipChanged received for boat which does not exist! ID: {0}", msg.player));
			return;
		}
		
		var boat = m_players[msg.player].ActiveBoat;
		var shipRow = BaseItemRow.GetRow<ShipRow>(msg.ship_item_id);
		boat.ShipRow = shipRow;

		boat.MeshRoot = Instantiate(Resources.Load<GameObject>(shipRow.Prefab)
			?? Resources.Load<GameObject>("ships/Stinky_1"));

		if (msg.weapon_item_idSpecified)
		{
			boat.ChangeWeapon(msg.weapon_item_id);
		}
	}
	
	void OnActiveWeaponChanged(ActiveWeaponChanged msg)
	{
		if (!m_players.ContainsKey(msg.player))
		{
			Debug.LogError(string.Format("ActiveWeaponChanged received for boat which does not exist! ID: {0}", msg.player));
			return;
		}

		// Requires the player to have an active boat.
		m_players[msg.player].ActiveBoat.ChangeWeapon(msg.weapon_item_id);
	}

	/// <summary>
	/// Only tells the server the local player is leaving; no local state is torn down here.
	/// </summary>
	public static void Exit()
	{
		RealtimeConnection.Send<LeaveMatch>();
	}
}
