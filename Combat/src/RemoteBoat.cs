/*
 * A boat driven by network state, whose canonical and predicted states come from a Predictor; its
 * own per-frame update is empty. After each predictor update, OnPredictorUpdate sweeps from
 * canonical to predicted against the nav mesh. On a fast enough collision it moves the boat near
 * the contact point, adds a small push, halves velocity, and feeds the corrected state back to the
 * predictor.
 */
using UnityEngine;

public class RemoteBoat : Boat
{
	private const float EPSILON = 0.001f;
	private const float PENETRATION_THRESHOLD = 0.1f;

	public Predictor m_predictor;

	protected override void Awake()
	{
		base.Awake();
		// Subscribes in Awake, so m_predictor must already be assigned.
		m_predictor.OnUpdate += OnPredictorUpdate;
	}

	public override PhysicsState Canonical
	{
		get { return m_predictor.RecvState; }
	}

	public Frame CanonicalFrame
	{
		get { return m_predictor.RecvFrame; }
	}

	public override PhysicsState Predicted
	{
		get { return m_predictor.Predicted; }
	}

	public override void Kill(bool showExplosionEffect)
	{
		base.Kill(showExplosionEffect);
		m_predictor.enabled = false;
	}

	protected override void UpdateImpl()
	{
	}

	private void OnPredictorUpdate(Combat.PredictorUtility predictor, ref PhysicsState canon, ref PhysicsState predicted)
	{
		var shipCollider = SingletonBehaviour<InstanceController>.Instance.ShipCollider;
		if (shipCollider == null)
			return;
		// How far prediction runs ahead of canon; steps of 1 ms or less are skipped.
		float dt = predicted.Time - canon.Time;
		if (dt > EPSILON) {
			var oldPos = predicted.Position;
			Sweeper.SweepResult res;
			// The sweep works on a copy, so predicted changes only if the speed check passes.
			var tmp = predicted;
			var collide = shipCollider.CollideNavMesh(this, canon, ref tmp, out res);
			if(collide == ShipCollider.CollisionResult.COLLISION) {
				// Negative infinity is read as contact from the start of the step, which gives
				// contactFraction 0.
				if (float.IsNegativeInfinity(res.Begin))
					res.Begin = -dt;

				// Maps Begin onto the step: -dt gives 0 and 0 gives 1. For example, dt 0.1 and
				// Begin -0.05 give 0.5.
				var contactFraction = res.Begin / dt + 1;
				var velMag = (contactFraction * canon.Velocity).magnitude;
				// Contacts early in the step, or from slow boats, stay under 0.1 and are ignored.
				if(velMag > PENETRATION_THRESHOLD) {
					predicted = tmp;
					var newPos = Vector3.Lerp(canon.Position, oldPos, contactFraction);
					var strength = 1 - contactFraction;
					// The push is weaker for later contacts: contactFraction 0.75 gives 0.3*sqrt(0.25) =
					// 0.15.
					strength = 0.3f * Mathf.Sqrt(strength);
					Vector3 inc = strength * dt * predicted.Velocity;
					predicted.Position = newPos + inc;
					predicted.Velocity *= 0.5f;

					// Stores the corrected state at the current connection frame and reruns
					// prediction from it.
					predictor.AddState(predicted, RealtimeConnection.Instance.Frame, false);
					predictor.Update(ref predicted);
				}
			}
		}
	}
}
