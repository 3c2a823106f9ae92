/*
 * Defines an integer grid coordinate with value equality and hashing, plus an extension that reads
 * a 2D array cell using X as the first index.
 */
using System;
using UnityEngine;

public static class CoordUtil
{
	public static T Index<T>(this T[,] arr, Coord coord)
	{
		return arr[coord.X, coord.Y];
	}
}

public struct Coord
{
	public int X, Y;
	public Coord(int x, int y) { X = x; Y = y; }
	public override bool Equals(object obj)
	{
		if (!(obj is Coord))
			return false;
		var rhs = (Coord)obj;
		return X == rhs.X && Y == rhs.Y;
	}
	public override int GetHashCode()
	{
		int hash = 17;
		// Multiply-add hashing: {1,2} gives (17*23+1)*23+2 = 9018, since an int hashes to itself.
		hash = hash * 23 + X.GetHashCode();
		hash = hash * 23 + Y.GetHashCode();
		return hash;
	}
	public override string ToString() { return "{" + X + "," + Y + "}"; }
	public static bool operator ==(Coord lhs, Coord rhs) { return lhs.X == rhs.X && lhs.Y == rhs.Y; }
	public static bool operator !=(Coord lhs, Coord rhs) { return lhs.X != rhs.X || lhs.Y != rhs.Y; }
}
