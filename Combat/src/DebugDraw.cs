/*
 * Draws debug lines with Unity's Debug.DrawLine: an arrow with a two-stroke head, a circle built
 * from line segments in the XZ plane, and a box outline that is rotated and moved into place.
 */
using UnityEngine;

public static class DebugDraw
{
	public static void DrawArrow(Vector3 from, Vector3 to, Color color, float duration, bool depthTest)
	{
		// delta points from the tip back toward the start, and tan turns it 90 degrees in the XZ
		// plane. Lerp at 0.5 gives head strokes 45 degrees off the shaft, each about 0.71 long for
		// a flat arrow. If from equals to, delta is zero and the head collapses.
		var delta = (from - to).normalized;
		var tan = new Vector3(-delta.z, delta.y, delta.x);
		Debug.DrawLine(from, to, color, duration, depthTest);
		Debug.DrawLine(to, to + Vector3.Lerp(delta, tan, 0.5f), color, duration, depthTest);
		Debug.DrawLine(to, to + Vector3.Lerp(delta, -tan, 0.5f), color, duration, depthTest);
	}

	public static void DrawCircle(Vector3 center, float radius, Color color, float duration, bool depthTest, int segments = 10)
	{
		for (int i = 0; i < segments; ++i)
		{
			// Each segment spans 2π/segments radians, so with 10 segments, segment i runs from
			// i*36° to (i+1)*36°. The last one ends at 360° and closes the loop. Angle 0 lies at
			// center plus (0, 0, radius).
			var angle1 = i * 2 * Mathf.PI / segments;
			var angle2 = (i + 1) * 2 * Mathf.PI / segments;
			var start = center + new Vector3(Mathf.Sin(angle1), 0, Mathf.Cos(angle1)) * radius;
			var end = center + new Vector3(Mathf.Sin(angle2), 0, Mathf.Cos(angle2)) * radius;
			Debug.DrawLine(start, end, color, duration, depthTest);
		}
	}

	public static void DrawBoundingBox(Bounds bounds, Vector3 pos, Quaternion rot)
	{
		var minX = bounds.min.x;
		var minY = bounds.min.y;
		var minZ = bounds.min.z;
		var maxX = bounds.max.x;
		var maxY = bounds.max.y;
		var maxZ = bounds.max.z;
		
		var pos1 = new Vector3(minX, minY, minZ);
		var pos2 = new Vector3(minX, minY, maxZ);
		var pos3 = new Vector3(maxX, minY, maxZ);
		var pos4 = new Vector3(maxX, minY, minZ);
		var pos5 = new Vector3(minX, maxY, minZ);
		var pos6 = new Vector3(minX, maxY, maxZ);
		var pos7 = new Vector3(maxX, maxY, maxZ);
		var pos8 = new Vector3(maxX, maxY, minZ);
		
		var poses = new Vector3[8] { pos1, pos2, pos3, pos4, pos5, pos6, pos7, pos8 };
		// Corners are taken from bounds.min and max as given, so any bounds center offset is kept,
		// then rotated by rot and shifted by pos.
		for (int i = 0; i < poses.Length; ++i)
			poses[i] = pos + rot * poses[i];
		
		// Indices 0–3 trace the bottom face and 4–7 the top face in the same order, so i and i+4
		// form the vertical edges. These calls use DrawLine's default duration and depth test.
		Debug.DrawLine(poses[0], poses[1], Color.blue);
		Debug.DrawLine(poses[1], poses[2], Color.blue);
		Debug.DrawLine(poses[2], poses[3], Color.blue);
		Debug.DrawLine(poses[3], poses[0], Color.blue);
		Debug.DrawLine(poses[4], poses[5], Color.blue);
		Debug.DrawLine(poses[5], poses[6], Color.blue);
		Debug.DrawLine(poses[6], poses[7], Color.blue);
		Debug.DrawLine(poses[7], poses[4], Color.blue);
		Debug.DrawLine(poses[0], poses[4], Color.blue);
		Debug.DrawLine(poses[1], poses[5], Color.blue);
		Debug.DrawLine(poses[2], poses[6], Color.blue);
		Debug.DrawLine(poses[3], poses[7], Color.blue);
	}	
}
