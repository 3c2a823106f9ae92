/*
 * Base for aiming visuals; subclasses read the boat, skill and target that callers set.
 */
using UnityEngine;

public class AimingVisualization : MonoBehaviour
{
    public PlayerBoat PlayerBoat { protected get; set; }
    public Skill      Skill      { protected get; set; }
    public Vector3    Target     { protected get; set; }
}
