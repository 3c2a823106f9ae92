/*
 * Builds a collision lookup from a navigation mesh triangulation, filing edges into a grid of
 * lazily created buckets. Edges are counted in a dictionary whose flag turns true once an edge has
 * been seen twice; edges still false occurred once. FixHoles takes those single edges that run
 * along an axis on a multiple of 7.68. It marks as used every pair on the same line whose spans
 * overlap and adds them to the discarded count.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public partial class NavMeshData {
	const float cellSize = 0.03f;

	public readonly List<CollisionEdge>[,] Buckets;

	public readonly PlaneVector Min;
	public readonly PlaneVector Max;

	public readonly PlaneVector InvDimensions;

	public readonly int GridWidth;
	public int Occupied { get; private set; }

	int m_total;
	
	/// <summary>
	/// Occupied counts buckets holding at least one edge; m_total counts every insertion.
	/// </summary>
	List<CollisionEdge> AddEdgeToBucket(int x, int y, CollisionEdge edge) {
		List<CollisionEdge> bucket = Buckets[x,y];

		if (bucket == null) {
			Occupied++;
			Buckets[x,y] = bucket = new List<CollisionEdge>();
		}

		m_total++;
		bucket.Add(edge);

		return bucket;
	}

	/// <summary>
	/// The first sighting stores false. A repeat that flips false to true adds 2, covering both
	/// copies; any later repeat adds 1.
	/// </summary>
	private static void MarkEdge(Dictionary<CollisionEdge, bool> edges, ref int discarded, ref CollisionEdge edge0) {
		bool found = edges.ContainsKey(edge0);
		if (found) {
			if (edges[edge0]) {
				discarded++;
			} else {
				discarded+=2;
			}
			edges[edge0] = true;
		} else {
			edges[edge0] = false;
		}
	}
	
	public static NavMeshData CreateFromTriangulation(NavMeshTriangulation mesh, int gridSize, GameObject debugBorderObject = null, GameObject debugRoot = null) {
		return new NavMeshData(mesh, gridSize, debugBorderObject, debugRoot);
	}

	static bool Near(float x, float y) {
		return Math.Abs(x - y) < 0.0001f;
	}

	int FixHoles(Dictionary<CollisionEdge, bool> edges, ref int discarded, out List<CollisionEdge> nmcEdgesX, out List<CollisionEdge> nmcEdgesY) {
		
		nmcEdgesX = new List<CollisionEdge>();
		nmcEdgesY = new List<CollisionEdge>();

		float dimension = 7.68f;

		foreach (var entry in edges) {

			var isUsed = entry.Value;

			if (isUsed) {
				continue;
			}

			var edge0 = entry.Key;

			if (Near(edge0.Start.x, edge0.End.x)) {

				// Keeps edges whose x is a multiple of 7.68 within 0.005. The upper test catches
				// values just below a multiple: x = 15.358 gives mod 7.678 and is kept.
				var mod = Math.Abs(edge0.Start.x) % dimension;
				
				if (mod < 0.005f || mod > dimension - 0.005f) {
					nmcEdgesX.Add(edge0);
				}

			} else if (Near(edge0.Start.y, edge0.End.y)) {
				var mod = Math.Abs(edge0.Start.y) % dimension;
				
				if (mod < 0.005f || mod > dimension - 0.005f) {
					nmcEdgesY.Add(edge0);
				}
			}
		}
		
		var olddiscarded = discarded;
		for (int i = 0; i < nmcEdgesX.Count; i++) {
			for (int j = 0; j < nmcEdgesX.Count; j++) {

				var edge0 = nmcEdgesX[i];
				var edge1 = nmcEdgesX[j];

				if (!Near(edge0.Start.x, edge1.Start.x)) {
					continue;
				}

				// Spans are compared through Min and Max because endpoints are ordered by exact x
				// first, so nearly vertical edges are not sorted by y.
				if (Mathf.Min(edge0.Start.y, edge0.End.y) > Mathf.Max(edge1.Start.y, edge1.End.y)) {
					continue;
				}

				if (Mathf.Min(edge1.Start.y, edge1.End.y) > Mathf.Max(edge0.Start.y, edge0.End.y)) {
					continue;
				}

				if (edge0 == edge1) {
					continue;
				}
				
				// Each pair is met twice, as (i, j) and (j, i). The second time both flags are
				// already true, so nothing is counted again.
				bool found;

				found = edges.ContainsKey(edge0);
				if (!found || !edges[edge0]) { 
					++discarded;
				}
				edges[edge0] = true;
				
				found = edges.ContainsKey(edge1);
				if (!found || !edges[edge1]) { 
					++discarded;
				}
				edges[edge1] = true;
			}
		}

		for (int i = 0; i < nmcEdgesY.Count; i++) {
			for (int j = 0; j < nmcEdgesY.Count; j++) {

				var edge0 = nmcEdgesY[i];
				var edge1 = nmcEdgesY[j];
				
				if (!Near(edge0.Start.y, edge1.Start.y)) {
					continue;
				}

				// Start.x is never above End.x here, since CollisionEdge orders endpoints by x
				// first, so these two tests form an overlap check.
				if (edge0.Start.x > edge1.End.x) {
					continue;
				}

				if (edge1.Start.x > edge0.End.x) {
					continue;
				}

				if (edge0 == edge1) {
					continue;
				}
				
				bool found;

				found = edges.ContainsKey(edge0);
				if (!found || !edges[edge0]) { 
					++discarded;
				}
				edges[edge0] = true;
				
				found = edges.ContainsKey(edge1);
				if (!found || !edges[edge1]) { 
					++discarded;
				}
				edges[edge1] = true;
			}
		}
		// Counts only the edges newly marked by this pass.
		return discarded - olddiscarded;
	}
}

/// <summary>
/// An undirected edge: the constructor orders the endpoints, so an edge built from (a, b) equals
/// and hashes like one built from (b, a).
/// </summary>
public struct CollisionEdge {
	public readonly PlaneVector Start;
	public readonly PlaneVector End;

	public readonly PlaneVector Vector;

	public CollisionEdge(Vector3 x0, Vector3 x1) {
		if (Less(x0, x1)) {
			this.Start = PlaneUtil.ToPlane(x0);
			this.End   = PlaneUtil.ToPlane(x1);

		} else {
			this.Start = PlaneUtil.ToPlane(x1);
			this.End   = PlaneUtil.ToPlane(x0);
		}

		this.Vector = End - Start;
	}

	public float LengthSquared { get { return (End - Start).sqrMagnitude; } }

	static bool Less(Vector3 x0, Vector3 x1) {
		if (x0.x < x1.x) {
			return true;
		}

		if (x0.x > x1.x) {
			return false;
		}

		if (x0.y < x1.y) {
			return true;
		}

		if (x0.y > x1.y) {
			return false;
		}

		return x0.z < x1.z;
	}

	public override int GetHashCode() {
		return Start.GetHashCode() * 7 + End.GetHashCode();
	}

	public override bool Equals(object obj) {
		var lhs = (CollisionEdge) obj;

		return lhs.Start == Start && lhs.End == End;
	}

	public static bool operator == (CollisionEdge lhs, CollisionEdge rhs) {
        return lhs.Start == rhs.Start && lhs.End == rhs.End; 
	}

	public static bool operator != (CollisionEdge lhs, CollisionEdge rhs) {
        return !(lhs.Start == rhs.Start && lhs.End == rhs.End); 
	}
}
