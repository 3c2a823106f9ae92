/*
 * A rope between two endpoints, each with a position-prediction delegate and a mass, plus a pull
 * strength and a frame lifetime. The goal-velocity methods give each end a velocity toward the
 * other, split by mass.
 */
using UnityEngine;

public class Rope {
	public delegate Vector3 PredictPositionDelegate(GameObject obj, Frame frame);

	private const float ROPE_MIN_DISTANCE = 1;
	private const float ROPE_PULLSTRENGTH_SCALE = 0.03f;

	public struct EndPoint {
		public GameObject Object;
		public PredictPositionDelegate PredictPosition;
		public float Mass;
	}
	public EndPoint Source;
	public EndPoint Target;
	public float PullStrength;

	public Frame StartFrame;
	public Frame EndFrame;
	public Frame? DestroyedFrame;

	public Vector3? SourceGoalVelocity(Frame frame) {
		Vector3 sourcePos = Source.PredictPosition(Source.Object, frame);
		Vector3 targetPos = Target.PredictPosition(Target.Object, frame);
		Vector3 delta = targetPos - sourcePos;
		// Returns null when the squared distance is below 1, which means the ends are closer than
		// 1 unit.
		if (delta.sqrMagnitude < ROPE_MIN_DISTANCE)
			return null;

		// The lighter end gets the larger share. With source mass 1, target mass 3 and
		// PullStrength 10, the source gets 0.03·10·0.75 = 0.225.
		float ipart = Target.Mass / (Source.Mass + Target.Mass);
		return ROPE_PULLSTRENGTH_SCALE * PullStrength * delta.normalized * ipart;
	}

	public Vector3? TargetGoalVelocity(Frame frame) {
		Vector3 targetPos = Target.PredictPosition(Target.Object, frame);
		Vector3 sourcePos = Source.PredictPosition(Source.Object, frame);
		Vector3 delta = sourcePos - targetPos;
		if (delta.sqrMagnitude < ROPE_MIN_DISTANCE)
			return null;

		float ipart = Source.Mass / (Source.Mass + Target.Mass);
		return ROPE_PULLSTRENGTH_SCALE * PullStrength * delta.normalized * ipart;
	}
}
