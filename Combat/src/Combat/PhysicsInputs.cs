using UnityEngine;

namespace Combat
{
	/// <summary>
	/// The steering a boat gets for one frame: Throttle and Turning, each in -1..1.
	/// </summary>
	public struct PlayerInput
	{
		public float Throttle;
		public float Turning;
	}

	/// <summary>
	/// A ship's movement values for PhysUtil: the player's current stats joined with the ship row.
	/// </summary>
	public struct ShipStats
	{
		public float Speed;
		public float Agility;
		public float AccelerationForce;
		public float DecelerationForce;
		public float WaterVelocityFactor;
		public float SlideFactor;
		public float TurretAngularVelocity;
		public float MaxTurretAngularVelocity;
		public float UphillEffect;
		public float DownhillEffect;
	}

	/// <summary>
	/// The map's values for PhysUtil: the wave current in the XZ plane.
	/// </summary>
	public struct MapStats
	{
		public Vector2 WaveVelocity;
	}
}
