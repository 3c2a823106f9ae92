/*
 * Moving circle on the ground plane, with position, velocity, radius and mass.
 */
using System;
using UnityEngine;

public struct Circle
{
    public PlaneVector X;
    public PlaneVector V;

    public float R;
    public float M;

    public override string ToString()
    {
        return String.Format("{{ X: {0}, V: {1}, R: {2}, M: {3} }}", X, V, R, M);
    }
}
