/*
 * Picks and holds the player's current target boat. Clicking a boat sets it through the
 * CurrentTarget setter, which moves the targeted highlight, raises TargetChanged and turns or
 * attaches the sail camera; choosing the current target again clears it. FindTarget ranks other
 * living boats by signed horizontal angle so callers can cycle left, right or to the nearest one.
 * Update drops targets that die or deactivate and enables the next-target button only while an
 * opposing boat is alive.
 */
using UnityEngine;
using System.Collections.Generic;
using Ocean.Data;

public class Targeting : MonoBehaviour {

    public enum Direction {
        Left = -1, 
        Center = 0,
        Right = 1
    };

    public delegate void TargetEventHandler(Boat target);
    /// <summary>
    /// Raised with the new target, or with null when the target is cleared.
    /// </summary>
    public static event TargetEventHandler TargetChanged;

	private struct TargetCandidate {
		public float angle;
		public Vector3 direction;
		public Boat target;
		public string name;
	};

    /// <summary>
    /// Chooses whether a new target makes the sail camera look at it or follow it.
    /// </summary>
    public bool TurnCameraToTarget { get; set; }

    private Boat m_currentTarget;
    private PlayerBoat m_pb;
    private SailCameraController m_sailCamera;
    
	// Use this for initialization
	void Awake() {
        m_pb = GetComponent<PlayerBoat>();
        m_sailCamera = FindObjectOfType<SailCameraController>();

        // Hooks clicks on boats that already exist, then subscribes so that boats added later are
        // hooked too.
        foreach(var e in SingletonBehaviour<InstanceController>.Instance.Players)
            if(e.Key != InstanceController.PlayerID && e.Value.ActiveBoat != null)
                OnBoatAdded(e.Value.ActiveBoat);
        InstanceController.OnBoatAdded += OnBoatAdded;

        TurnCameraToTarget = true;
	}

    void OnDestroy() {
        InstanceController.OnBoatAdded -= OnBoatAdded;
    }

    void OnBoatAdded(Boat boat) {
        var csp = boat.GetComponent<ClickableShip>();
		if (csp != null) {
			// Only other players' boats become clickable, except in the tutorial, where every boat
			// is.
			if(boat.Player.ID != InstanceController.PlayerID || InstanceController.MapData.Type == MapType.Type.Tutorial)
				csp.OnShipClicked += OnRemoteBoatClick;
		}
    }

    void OnRemoteBoatClick(Boat boat) {
        // In the tutorial a click opens the player info dialog instead of targeting.
        if(InstanceController.MapData.Type == MapType.Type.Tutorial) {
            PlayerInfoDialog dialog = PlayerInfoDialog.Create(boat.Player.ID);
            dialog.Show();
            return;
        }
        CurrentTarget = boat;
    }

	public Boat CurrentTarget
	{
		get { 
			return m_currentTarget;
		}
		set { 
            // While the selected aiming is disabled, the assignment is ignored and nothing
            // changes.
            if(SingletonBehaviour<AimingSelector>.Instance != null && !SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.enabled)
                return;

			if(m_currentTarget) {
				m_currentTarget.GetComponent<PlayerIndicatorController>().SetTargeted(false);
			}
			// Assigning the boat that is already targeted toggles it off to null.
			m_currentTarget = value == m_currentTarget ? null : value;
			if(m_currentTarget) {
				if(TargetChanged != null)
					TargetChanged(m_currentTarget);
				m_currentTarget.GetComponent<PlayerIndicatorController>().SetTargeted(true);
                if (TurnCameraToTarget)
                {
                    m_sailCamera.LookAtTargetBoat(m_currentTarget);
                }
                else
                {
                    m_sailCamera.FollowTargetBoat(m_currentTarget);
                }
			}

			if(m_currentTarget == null && TargetChanged != null)
				TargetChanged(null);

            // The button state follows whether any target is held.
            if(SingletonBehaviour<NextTargetButton>.Instance != null)
                SingletonBehaviour<NextTargetButton>.Instance.TargetState(m_currentTarget != null);

		}
	}

    void Update() {
		if (CurrentTarget) {
            if (!CurrentTarget.gameObject.activeSelf || CurrentTarget.Dead) {
				CurrentTarget = null;
			}
			// When the player's own boat is dead, the field is cleared directly, bypassing the
			// setter, so no TargetChanged event or button update happens.
			if(m_currentTarget && SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.Dead && m_currentTarget.GetComponent<PlayerIndicatorController>() != null){
				m_currentTarget.GetComponent<PlayerIndicatorController>().SetTargeted(false);
				m_currentTarget = null;
			}
		}
        // The button is enabled when at least one boat on another team is alive and active.
        if (InstanceController.MapData.Type != MapType.Type.Tutorial && !SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.Dead)
        {
            bool active = false;
            foreach (var p in SingletonBehaviour<InstanceController>.Instance.Players)
            {
                if (p.Value.Team != SingletonBehaviour<InstanceController>.Instance.PlayerTeam)
                {
                    Boat boat = p.Value.ActiveBoat;
                    if (boat != null && !boat.Dead && boat.gameObject.activeSelf)
                    {
                        active = true;
                    }
                }
            }

            if (SingletonBehaviour<NextTargetButton>.Instance != null)
                SingletonBehaviour<NextTargetButton>.Instance.SetEnabled(active);
        }
	}

	/// <summary>
	/// Sorting by this puts the most negative angle, the leftmost boat, first.
	/// </summary>
	private static int CompareTCs(TargetCandidate a, TargetCandidate b) {
		if (a.angle < b.angle) return -1;
		if (a.angle == b.angle) return 0;
		return 1;
	}

    /// <summary>
    /// Falls back to the camera's forward direction when no target is found. The returned vector is
    /// not normalized.
    /// </summary>
    public Vector3 FindTargetDirection(Targeting.Direction lookDirection, Boat referenceBoat) {
        Vector3 origin = m_pb.transform.position;
        Vector3 direction = SingletonBehaviour<SimpleCamera>.Instance.transform.forward;
        //figure out the actual target location
        Boat target = FindTarget(lookDirection, referenceBoat);
        if(target != null) {
            direction = target.transform.position - origin;
        }
        return direction;
    }

    public Boat FindTarget(Targeting.Direction lookDirection, Boat referenceBoat, bool onlyEnemy = true) {
		List<TargetCandidate> candidates = new List<TargetCandidate>();
		// Reference direction is the aiming ray, or the player boat's forward when stepping from a
		// reference boat. Both are flattened to the horizontal plane.
		Vector3 referenceDir = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.GetAimingRay().direction;
		Vector3 referencePos = m_pb.transform.position;
		referencePos.y = 0;
		if(referenceBoat != null) {
			referenceDir = m_pb.transform.forward;
		}
		referenceDir.y = 0;

        // Collect all active enemy boats
		foreach(var p in SingletonBehaviour<InstanceController>.Instance.Players) {
			Boat boat = p.Value.ActiveBoat;
			// Skips missing, own, inactive and dead boats. Boats on the player's team are also
			// skipped unless onlyEnemy is false.
			if (boat == null || p.Key == InstanceController.PlayerID || !boat.gameObject.activeSelf || boat.Dead) continue;
            if(onlyEnemy && boat.Player.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam) {
				continue;
            }
			Vector3 pos = boat.TargetPos ();
			pos.y = 0;
			Vector3 dir = (pos - referencePos);
			float angle = Vector3.Angle(referenceDir, dir);
			// The sign of the cross product's y gives the side: boats to the right get a positive
			// angle and boats to the left a negative one. A zero cross counts as positive because
			// Mathf.Sign(0) is 1.
			float cross = Vector3.Cross(referenceDir, dir).y;
			candidates.Add(new TargetCandidate() {
				angle = Mathf.Sign(cross) * angle, 
				direction = dir, 
				target = boat, 
				name = boat.name
			});
		}
		
        // With fewer than two candidates, the direction makes no difference.
        if(candidates.Count == 0) return null;                                   // no targets
        if(candidates.Count == 1) return candidates[0].target;              // just one target

		// Sort candidates by angle
		candidates.Sort(CompareTCs);

		// current stays 0 when no candidate matches the rule below.
		int current = 0, i = 0;

		// Find current target
		foreach (TargetCandidate candidate in candidates) {
			// Starting point: the reference boat's index, or else the last boat with a negative
			// angle, which is the left boat nearest straight ahead.
			if(referenceBoat != null) {
				if(referenceBoat == candidate.target)
					current = i;
			}
			else {
				if(candidate.angle < 0)
					current = i;
			}
			++i;
		}

		// Left steps back, wrapping to the end, but only when stepping from a reference boat.
		if(lookDirection == Targeting.Direction.Left && referenceBoat != null) {
			current--;
			if (current < 0)
				current = candidates.Count - 1;
		}
		// Right steps forward and wraps to the start.
		if(lookDirection == Targeting.Direction.Right) {
			current++;
			if (current >= candidates.Count) {
				current = 0;
			}
		}

		// Select target
		if (lookDirection == Direction.Center) {
		
			// For example, angles -40, -10, 25 start at -10; since |-10| is less than |25|, the
			// boat at -10 is kept.
			if(referenceBoat == null) {							// first TC can only be that vessel with the least straight-ahead angle
				if (current < candidates.Count-1) {							// make sure we don't go out of bounds
					if(Mathf.Abs(candidates[current].angle) > Mathf.Abs(candidates[current+1].angle)) {
						current++;
					}
				}
			}
			else {

                // With two candidates the other boat is chosen.
                if (candidates.Count == 2)
                {                                  
                    current += 1;
                    if (current >= candidates.Count){             
                        current = 0;
                    }
                }
                else
                {
                    int left = current - 1;
                    int right = current + 1;
                    if (left < 0)
                        left = candidates.Count - 1;
                    if (right >= candidates.Count)
                        right = 0;

                    // Picks whichever neighbour is closer to straight ahead. A tie goes to the
                    // left neighbour.
                    if (Mathf.Abs(candidates[left].angle) > Mathf.Abs(candidates[right].angle))
                        current = right;
                    else
                        current = left;
                }			

			}
		}

		return candidates [current].target;
	}
}
