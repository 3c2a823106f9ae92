/*
 * Advances a boat's physics state by one time step and converts a network ship update into that
 * state. IntegrateBoatMovement turns the turn input into a heading change, then splits the
 * velocity into parts along and across the heading. It adjusts each part separately, recombines
 * them and moves the position, writing everything back into the state passed by ref.
 * ToPhysicsState builds a new state from a message and uses zero wherever the message has no
 * value.
 */
using System;
using custom_proto;
using Fabric;
using UnityEngine;

namespace Combat
{
	public class PhysicsConstants
	{
		/// <summary>
		/// Scales the slope term: the heading's dot product with the water normal is multiplied by
		/// this value.
		/// </summary>
		public float Gravity = 2.5f;
	}

	public static class PhysUtil
	{
		#region debug

		private static void LogInputs(PhysicsState current, float deltaTime, 
		                              Vector3 waterSurfaceNormal, PlayerInput input, 
		                              MapStats map, ShipStats ship, PhysicsConstants consts, Frame frame)
		{
		}

		private static uint BitRepr(float x)
		{
			return BitConverter.ToUInt32(BitConverter.GetBytes(x), 0);
		}

		#endregion
		public static void IntegrateBoatMovement(ref PhysicsState current, 
		                                         float deltaTime, Vector3 waterSurfaceNormal, 
		                                         PlayerInput input, MapStats map, ShipStats ship, PhysicsConstants consts, 
		                                         bool log, Frame frame)
		{
			if (log) LogInputs(current, deltaTime, waterSurfaceNormal, input, map, ship, consts, frame);

			// The yaw rate is stored as the angular velocity even when it is zero, so a boat that
			// stops turning reports no spin.
			float yawRate = ship.Agility * input.Turning;
			
			float deltaOrientation = yawRate * deltaTime;
			current.Orientation = Maths.WrapAngle(current.Orientation + deltaOrientation);
			
			current.AngularVelocity = yawRate;
			
			// use the orientation to calculate xz moving direction
			Vector3 movementDir = current.MovementVector;
			// The vector perpendicular to movementDir in the xz plane, so the two dot products
			// below split the velocity into along-heading and sideways parts.
			Vector3 transverseDir = new Vector3(-movementDir.z, 0f, movementDir.x);
			
			float parallelV = Vector3.Dot(current.Velocity, movementDir);
			float newParallelV = parallelV;
			float transverseV = Vector3.Dot(current.Velocity, transverseDir);
			float newTransverseV = transverseV;
			
			if (input.Throttle != 0 && ship.Speed != 0)
			{
				// get slope influence			
				float slope = Vector3.Dot(movementDir, waterSurfaceNormal) * consts.Gravity;
				
				if (slope < 0)
				{
					slope *= ship.UphillEffect;
				}
				else
				{
					slope *= ship.DownhillEffect;
				}
				
				// Drag grows linearly with forward speed, so at full throttle thrust and drag
				// cancel at ship.Speed. For example, AccelerationForce 4, Speed 10 and parallelV
				// 10 give drag -4 and thrust 4.
				float drag = -ship.AccelerationForce * (parallelV / ship.Speed);
				
				// Calculate acceleration to *new speed*
				float thrust = input.Throttle * ship.AccelerationForce;
				
				// project wave current onto the movement vector
				float waveAcc = Mathf.Clamp01(Vector2.Dot(-map.WaveVelocity, new Vector2(movementDir.x, movementDir.z))) 
					* map.WaveVelocity.magnitude * ship.WaterVelocityFactor;
				
				newParallelV = parallelV + (thrust + drag + slope + waveAcc) * deltaTime;

			}
			//deceleration
			else
			{
				// If speed is above maxSpeed then slow by acceleration rather than breaking speed
				float deceleration = ship.DecelerationForce;
				// Above top speed the braking force grows with the overshoot. For example,
				// parallelV 15, Speed 10 and AccelerationForce 4 give a deceleration of 6.
				if (parallelV >= ship.Speed)
				{
					deceleration = ship.AccelerationForce * (parallelV / ship.Speed);
				}
				// Slow speed by deceleration
				if (parallelV > 0)
				{
					// Max and Min stop the decay at zero, so braking never reverses the direction
					// of travel.
					newParallelV = Mathf.Max(parallelV - deltaTime * deceleration, 0);
				}
				else if (parallelV < 0)
				{
					newParallelV = Mathf.Min(parallelV + deltaTime * deceleration, 0);
				}
			}
			
			// slow transverse velocity
			if (transverseV != 0)
			{
				if (transverseV > 0)
				{
					newTransverseV = Mathf.Max(transverseV - deltaTime * ship.DecelerationForce, 0);
				}
				else if (transverseV < 0)
				{
					newTransverseV = Mathf.Min(transverseV + deltaTime * ship.DecelerationForce, 0);
				}
				
				// Raising SlideFactor to the power of deltaTime makes the damping independent of
				// step size: over one second the factor is applied exactly once, whatever the
				// number of steps.
				newTransverseV *= Mathf.Pow(ship.SlideFactor, deltaTime);
			}
			

			if (parallelV != newParallelV || transverseV != newTransverseV)
			{
				current.Velocity = movementDir * newParallelV + transverseDir * newTransverseV;
			}
			
			// Moves the position with the velocity as it stands after this step's update.
			current.Position = current.Position + (current.Velocity) * deltaTime;
		}
		
		#region data helpers

		public static PhysicsState ToPhysicsState(this ShipPhysUpdate msg)
		{
			PhysicsState state = new PhysicsState();
			
			state.AngularVelocity = msg.angular_velocity.HasValue ? msg.angular_velocity.Value : 0f;
			state.Orientation = msg.orientation;
			
			state.Position = Maths.ToVector3(msg.position, 0f);
			// Rotates forward about the up axis by the message's direction angle and scales it by
			// the magnitude; the position gets a height of zero.
			state.Velocity = msg.velocity.HasValue ? Maths.QuatAngleAxis(msg.velocity.Value.direction, Vector3.up) * Vector3.forward * msg.velocity.Value.magnitude : Vector3.zero;

			return state;
		}
		
		#endregion
	}
}
