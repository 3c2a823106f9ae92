/*
 * Sweeps a boat's circle across one physics step against nav-mesh boundary edges in the plane and,
 * on a hit, rewrites the end state. The constructor builds a 128 by 128 edge grid from the scene's
 * NavMesh triangulation. Each call selects the cells under the step's radius-padded bounding box
 * and sweeps every edge in them. It keeps the earliest contact inside the step, then holds the
 * boat at its start position with a damped, redirected velocity. The selected-cell lists are
 * instance state reused on every call.
 */
using UnityEngine;
using Ocean;
using System;
using Ocean.Data;
using System.Collections.Generic;

public class ShipCollider
{
	public const int BUCKETS = 128;
	
	public enum CollisionResult {
		NO_COLLISION,
		NO_DATA,
		COLLISION
	}
	
	private const float DUPLICATE_VERTEX_THRESHOLD = 0.001f;
	private const int DUPLICATE_VERTEX_ROUND_DIGITS = 3;
	private const float COLLIDE_MAX_TIME = 10f;
	
	private NavMeshData m_navMeshData;
	
	private List<Coord> m_selected = new List<Coord>();
	private List<Coord> m_newSelected = new List<Coord>();
	
	private Sweeper m_cc = new Sweeper();
	
	public ShipCollider()
	{
		m_cc.CoefficientOfRestitution = 0.655f;
		m_cc.Friction = 0.311f;
		
		// The grid is built once, from the NavMesh present when this object is constructed.
		m_navMeshData = NavMeshData.CreateFromTriangulation(UnityEngine.NavMesh.CalculateTriangulation(), BUCKETS, null, null);
	}
	
	public CollisionResult CollideNavMesh(Boat boat, PhysicsState from, ref PhysicsState to)
	{
		Sweeper.SweepResult sweepResult;
		return CollideNavMesh(boat, from, ref to, out sweepResult);
	}
	
	public CollisionResult CollideNavMesh(Boat boat, PhysicsState from, ref PhysicsState to,
                               out Sweeper.SweepResult result)
	{
		// An empty grid returns NO_DATA with a default result.
		if (m_navMeshData.Occupied == 0) {
			result = new Sweeper.SweepResult();
			return CollisionResult.NO_DATA;
		}

		PlaneVector p0 = PlaneUtil.ToPlane(from.Position);
		PlaneVector p1 = PlaneUtil.ToPlane(to.Position);

		PlaneVector min = PlaneVector.Min(p0, p1);
		PlaneVector max = PlaneVector.Max(p0, p1);
		
		min -= new PlaneVector(boat.Radius, boat.Radius);
		max += new PlaneVector(boat.Radius, boat.Radius);

		// NaN or infinite positions are turned away before they reach the integer cell maths.
		if (!Validate(p0, "from_pos")) {
			result = new Sweeper.SweepResult();
			return CollisionResult.NO_COLLISION;
		}
		if (!Validate(p1, "to_pos")) {
			result = new Sweeper.SweepResult();
			return CollisionResult.NO_COLLISION;
		}

		// GetBucket clamps low cells to 0; the loop skips cells beyond the grid's upper edge.
		Coord b0 = GetBucket(min);
		Coord b1 = GetBucket(max);
		
		m_newSelected.Clear();
		for (int x=b0.X; x<=b1.X; x++) {
			for (int y=b0.Y; y<=b1.Y; y++) {
				if (x < 0 || y < 0 || x >= m_navMeshData.Buckets.GetLength(0) || y >= m_navMeshData.Buckets.GetLength(1)) {
					continue;
				}
				m_newSelected.Add(new Coord(x, y));
			}
		}
		// Fills the spare list and then swaps, so both lists are reused without allocating.
		Swap(ref m_selected, ref m_newSelected);
		
		float collisiondt = to.Time - from.Time;
		// A step whose duration is zero, negative, or 10 s or more is not swept.
		if (collisiondt <= 0) {
			result = new Sweeper.SweepResult();
			return CollisionResult.NO_COLLISION;
		}
		
		if (collisiondt >= COLLIDE_MAX_TIME) {
			result = new Sweeper.SweepResult();
			return CollisionResult.NO_COLLISION;
		}
		
		// The circle sits at the end position with the step's average velocity, so sweep times are
		// relative to the end: 0 is the end and -collisiondt is the start.
		Circle testCirc = new Circle {
			X = PlaneUtil.ToPlane(to.Position),
			V = PlaneUtil.ToPlane((to.Position - from.Position) / collisiondt),
			R = boat.Radius
		};

		
		Sweeper.SweepResult? earliest = null;
		
		for (int i=0; i<m_selected.Count; i++) {
			List<CollisionEdge> edges = m_navMeshData.Buckets.Index(m_selected[i]);
			if (edges == null) {
				continue;
			}

			foreach (CollisionEdge edge in edges) {
				Sweeper.SweepResult? currRes = Sweeper.SweepCircleLineSegment(testCirc, edge.Start, edge.End);
				if (currRes == null) {
					continue;
				}
				
				bool tooLate = currRes.Value.End == float.PositiveInfinity;
				// Accepts contacts that begin by the end of the step and have not ended before it
				// starts; a contact whose End is infinite passes even if it began earlier. With
				// collisiondt 0.1, Begin -0.05 and End 0.02 qualify, but Begin 0.01 does not.
				bool inBounds = currRes.Value.End >= -collisiondt && (
						currRes.Value.Begin >= -collisiondt ||
						tooLate
					) && currRes.Value.Begin <= 0;
				

				if (inBounds)
				{
					if (earliest != null) {
						// Only a strictly earlier Begin replaces the current choice, so on a tie
						// the first edge found wins.
						if (!(currRes.Value.Begin < earliest.Value.Begin)) {
							continue;
						}
					}
					
					earliest = currRes;
				}
			}
		}
		
		if (earliest != null) {
			PlaneVector normal = earliest.Value.ImpactVector.normalized;
			PlaneVector tangent = new PlaneVector(-normal.y, normal.x);

			float vn = PlaneVector.Dot(PlaneUtil.ToPlane(from.Velocity), normal);
			float vt = PlaneVector.Dot(PlaneUtil.ToPlane(from.Velocity), tangent);
			// Normal speed is cut to 30% with a floor of 0.1, so 2 becomes 0.6 and -1 becomes 0.1.
			// The outgoing velocity therefore always has at least 0.1 along minus the normal, and
			// the tangential speed is kept.
			vn = Mathf.Max(vn * 0.3f, 0.1f);


			PlaneVector outVelocity = (-vn * normal + vt * tangent);
		
			if (!Validate(normal, "out_normal")) {
				result = new Sweeper.SweepResult();
				return CollisionResult.NO_COLLISION;
			}
			if (!Validate(outVelocity, "out_velocity")) {
				result = new Sweeper.SweepResult();
				return CollisionResult.NO_COLLISION;
			}

			result = earliest.Value;
			
			// The boat stays at the step's start, and the end state's vertical velocity is kept.
			to.Position = from.Position;
			to.Velocity = outVelocity.ToWorld(to.Velocity.y);
			
			return CollisionResult.COLLISION;
		}
		result = new Sweeper.SweepResult();
		return CollisionResult.NO_COLLISION;
	}
	
	/// <summary>
	/// False for any NaN or infinite component.
	/// </summary>
	private bool Validate(PlaneVector p0, string arg)
	{
		if (p0.IsNaN()) {
			return false;
		}
		if (float.IsInfinity(p0.x) || float.IsInfinity(p0.y)) {
			return false;
		}
		return true;
	}
	
	private static Circle ToCircle(PhysicsState st1, float r, float m)
	{
		// Builds a circle from a state's planar position and velocity, with the given mass and
		// radius.
		return new Circle {
			 X = PlaneUtil.ToPlane(st1.Position),
			 V = PlaneUtil.ToPlane(st1.Velocity),
			 M = m,
			 R = r,
		};
	}
	
	private static void Swap<T>(ref T lhs, ref T rhs) where T : class
	{
		T temp = lhs;
		lhs = rhs;
		rhs = temp;
	}
	
	private Coord GetBucket(PlaneVector pos)
	{
		Coord ret = new Coord();
		PlaneVector translated = pos - m_navMeshData.Min;
		// Cell is GridWidth times the offset from Min times InvDimensions, truncated. With Min 0,
		// InvDimensions 1/256 and GridWidth 128, x 100 gives cell 50; negative results clamp to 0.
		ret.X = Math.Max(0, (int)(m_navMeshData.GridWidth * translated.x * m_navMeshData.InvDimensions.x));
		ret.Y = Math.Max(0, (int)(m_navMeshData.GridWidth * translated.y * m_navMeshData.InvDimensions.y));
		return ret;
	}
	
	private static float NewDirection(float edgedir, float boatd)
	{
		// Brings the difference into -π..π with a single full-turn correction.
		float a = edgedir - boatd;
		if (a > Mathf.PI) {
			a -= 2f * Mathf.PI;
		}
		else if (a < -Mathf.PI) {
			a += 2f * Mathf.PI;
		}

		float ret;
		// If the boat heads more than 90° away from the edge, the opposite edge direction is
		// returned. Edgedir 0 with boatd 2.5 gives a = -2.5, so the result is WrapAngle(π).
		if (Mathf.Abs(a) > 0.5f * Mathf.PI) {
			ret = Maths.WrapAngle(edgedir + Mathf.PI);
		} else {
			ret = edgedir;
		}
		return ret;
	}
}
