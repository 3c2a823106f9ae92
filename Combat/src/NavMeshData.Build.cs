using System.Collections.Generic;
using UnityEngine;

public partial class NavMeshData
{
	/// <summary>
	/// The border of the nav mesh (edges of one triangle only, after FixHoles has joined the seams
	/// between tiles) is filed into every bucket of the gridSize x gridSize grid over the mesh's
	/// extent that the edge's bounding box touches. The debug objects are not used.
	/// </summary>
	NavMeshData(NavMeshTriangulation mesh, int gridSize, GameObject debugBorderObject, GameObject debugRoot) {
		GridWidth = gridSize;
		Buckets = new List<CollisionEdge>[gridSize, gridSize];
		if (mesh.vertices == null || mesh.vertices.Length == 0 || mesh.indices == null) {
			return;
		}

		var edges = new Dictionary<CollisionEdge, bool>();
		int discarded = 0;
		for (int i = 0; i + 2 < mesh.indices.Length; i += 3) {
			for (int k = 0; k < 3; k++) {
				var edge = new CollisionEdge(mesh.vertices[mesh.indices[i + k]], mesh.vertices[mesh.indices[i + (k + 1) % 3]]);
				MarkEdge(edges, ref discarded, ref edge);
			}
		}
		List<CollisionEdge> seamsX, seamsY;
		FixHoles(edges, ref discarded, out seamsX, out seamsY);

		PlaneVector min = PlaneUtil.ToPlane(mesh.vertices[0]);
		PlaneVector max = min;
		foreach (var v in mesh.vertices) {
			min = PlaneVector.Min(min, PlaneUtil.ToPlane(v));
			max = PlaneVector.Max(max, PlaneUtil.ToPlane(v));
		}
		Min = min;
		Max = max;
		PlaneVector size = max - min;
		InvDimensions = new PlaneVector(size.x > 0f ? 1f / size.x : 0f, size.y > 0f ? 1f / size.y : 0f);

		foreach (var entry in edges) {
			if (entry.Value) {
				continue;
			}
			var edge = entry.Key;
			PlaneVector lo = PlaneVector.Min(edge.Start, edge.End) - Min;
			PlaneVector hi = PlaneVector.Max(edge.Start, edge.End) - Min;
			for (int x = Cell(lo.x * InvDimensions.x); x <= Cell(hi.x * InvDimensions.x); x++) {
				for (int y = Cell(lo.y * InvDimensions.y); y <= Cell(hi.y * InvDimensions.y); y++) {
					AddEdgeToBucket(x, y, edge);
				}
			}
		}
	}

	// The bucket of a fraction of the extent, as ShipCollider finds it; the far edge goes into the last one.
	int Cell(float fraction) {
		return Mathf.Clamp((int)(GridWidth * fraction), 0, GridWidth - 1);
	}
}
