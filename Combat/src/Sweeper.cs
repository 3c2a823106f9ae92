using System;
using UnityEngine;

public class Sweeper
{
    const float inf = Single.PositiveInfinity;

    public float Friction;
    public float CoefficientOfRestitution = 1;

    // param returns a t value, 0 at x0 and 1 at x1, that represents the
    // argument x's projection onto u, which is a vector formed
    // from points x0 and x1.
    static float Param(PlaneVector x0, PlaneVector x1, PlaneVector x)
    {
        // Uses the x axis unless the segment is vertical; if both endpoints coincide the result is
        // NaN or infinite.
        if (x1.x - x0.x == 0)
            return (x.y - x0.y) / (x1.y - x0.y);
        else
            return (x.x - x0.x) / (x1.x - x0.x);
    }
    
	// SweepCircleLineSegment sweeps the given circle into a line segment starting at e0 and
	// going towards e1. SweepCirlceLineSegment will clip to the end points if necessary and
	// can return one of three different sweep responses.
	public static SweepResult? SweepCircleLineSegment(Circle c0, PlaneVector e0, PlaneVector e1)
	{
	    // Sweeps against the infinite line first, then clips to the segment using the contact's
	    // parameter.
	    SweepResult? sweep = Sweep(c0, e0, e1);
		if (!sweep.HasValue)
			return null;

        float t = Param(e0, e1, sweep.Value.PointOfContact);

	    // Contact lies before e0, so the circle can only hit the endpoint, treated as a
	    // zero-radius still circle.
	    if (t < 0)
		{
			SweepResult? point = Sweep(c0, new Circle { R = 0f, X = e0, V = PlaneVector.zero });
			if (point.HasValue)
			{
				PlaneVector pc = c0.X;
				// An endpoint overlapping for all time has Begin at minus infinity, so the current
				// position is used instead.
				if (point.Value.Begin != -inf)
					pc = pc + c0.V * point.Value.Begin;

				// End is kept from the line sweep, not from the endpoint sweep.
				return new SweepResult(point.Value.Begin, sweep.Value.End, e0, e0 - pc);
			}

			return null;
		}
		else if (t > 1)
		{
			SweepResult? point = Sweep(c0, new Circle { R = 0f, X = e1, V = PlaneVector.zero });
			if (point.HasValue)
			{
				PlaneVector pc = c0.X;
				if (point.Value.Begin != -inf)
					pc = pc + c0.V * point.Value.Begin;

				return new SweepResult(point.Value.Begin, sweep.Value.End, e1, e1 - pc);
			}

			return null;
		}

		return sweep;
	}

	public struct SweepResult
	{
		public float Begin;
		public float End;

		public PlaneVector PointOfContact;
		public PlaneVector ImpactVector;

		public SweepResult(float begin, float end, PlaneVector pointOfContact, PlaneVector impactVector)
		{
			if (pointOfContact.IsNaN() || impactVector.IsNaN() || float.IsNaN(begin) || float.IsNaN(end))
				UnityEngine.Debug.LogError("result with nan");
			this.Begin = begin;
			this.End = end;
			this.PointOfContact = pointOfContact;
			this.ImpactVector = impactVector;
		}
	}

	// Returns a SweepResult of the collision if there is one.
	// Will return the closest collision when sweep is called
	// with a circle and a line/line segment.
	public static SweepResult? Sweep(Circle c0, PlaneVector e0, PlaneVector e1)
	{
		PlaneVector edge = e1 - e0;
		// Unit normal of the edge, rotated 90 degrees; zero-length edges give a NaN normal.
		PlaneVector edgeN = new PlaneVector(-edge.y, edge.x).normalized;

		float denom = PlaneVector.Dot(c0.V, edgeN);
		// Velocity nearly parallel to the line never changes the distance, so it either touches
		// for all time or never.
		if (Mathf.Abs(denom) < 0.0001f)
		{
			// Moving parallel to the line
			float edgeDist = PlaneVector.Dot(c0.X - e0, edgeN);
			if (Mathf.Abs(edgeDist) <= c0.R)
			{
				PlaneVector p = c0.X - edgeDist * edgeN;
				return new SweepResult(-inf, inf, p, (-edgeDist * edgeN).normalized * c0.R);
			}

			return null;
		}

		denom = 1f / denom;

		// Times when the signed distance to the line equals plus and minus R; these bound the
		// overlap interval.
		float rmin = (PlaneVector.Dot(e0, edgeN) - PlaneVector.Dot(c0.X, edgeN) + c0.R) * denom;
		float rmax = (PlaneVector.Dot(e0, edgeN) - PlaneVector.Dot(c0.X, edgeN) - c0.R) * denom;


		// We update our rMin and rMax if the range is backwards, so that rMin is always the lesser value.
		if (rmax < rmin)
		{
			float t = rmin;
			rmin = rmax;
			rmax = t;
			// The normal is flipped with the swap so it points from the circle toward the line at
			// first contact.
			edgeN = -edgeN;
		}

		// Contact point is the circle's leading edge at time rmin.
		PlaneVector poc = c0.X + c0.V * rmin - c0.R * edgeN;
		return new SweepResult(rmin, rmax, poc, -c0.R * edgeN);
	}

	public static SweepResult? Sweep(Circle c0, Circle c1)
	{
		// Treats c1 as fixed and c0 moving with the relative velocity, so the combined radius is
		// tested against the gap.
		float r = c0.R + c1.R;
		PlaneVector x = c0.X - c1.X;
		PlaneVector v = c0.V - c1.V;

		//   Solving for (x+tv)^2 = (r0+r1)^2 as the quadratic
		//   a*t^2 + b*t + c = 0
		float a = v.x * v.x + v.y * v.y;
		float b = 2f * (v.x * x.x + v.y * x.y);
		float c = x.x * x.x + x.y * x.y - r * r;

		// If the relative velocity is the zero vector, then either
		// the circles are already intersecting for all time or never.
		if (a == 0)
		{
			if (x.magnitude < r)
			{
				// Contact point is placed along the centre line in proportion to c0's radius.
				PlaneVector p = PlaneVector.Lerp(c0.X, c1.X, c0.R / r);
				return new SweepResult(-inf, inf, p, c1.X - c0.X);
			}

			return null;
		}

		// Standard quadratic formula: (-b +/- sqrt(b^2 - 4ac)) / 2a
		float d = b * b - 4 * a * c;
		// Exact zero discriminant means a single grazing touch; t0 and t1 are equal.
		if (d == 0)
		{
			float t = -b / (2 * a);
			PlaneVector p0 = c0.X + c0.V * t;
			PlaneVector p1 = c1.X + c1.V * t;
			return new SweepResult(t, t, PlaneVector.Lerp(p0, p1, c0.R / r), p1 -p0);
		}

		if (d > 0)
		{
			float sq = Mathf.Sqrt(d);

			// With a positive, the smaller root is entry and the larger is exit; both may be
			// negative if the overlap is past.
			float t = (-b - sq) / (2 * a);
			float t1 = (-b + sq) / (2 * a);

			PlaneVector p0 = c0.X + c0.V * t;
			PlaneVector p1 = c1.X + c1.V * t;
			return new SweepResult(t, t1, PlaneVector.Lerp(p0, p1, c0.R / r), p1 - p0);
		}

		return null;
	}

	public void Collide(float t0, float t1, ref Circle c0, ref Circle c1)
	{
		// Infinite times from permanent overlaps are replaced by 0 so positions stay finite.
		if (t0 == Mathf.Infinity || t0 == Mathf.NegativeInfinity)
			t0 = 0;
		if (t1 == Mathf.Infinity || t1 == Mathf.NegativeInfinity)
			t1 = 0;

		// Contact normal from c0 to c1 at time t0; coincident centres give a NaN direction.
		PlaneVector normal = c1.X + t0 * c1.V - (c0.X + t0 * c0.V);
		PlaneVector normalN = normal.normalized;

		PlaneVector tangN = new PlaneVector(-normalN.y, normalN.x);

		// tangent velocities
		float vel0t = c0.V.Dot(tangN);
		float vel1t = c1.V.Dot(tangN);

		float m0 = c0.M;
		float m1 = c1.M;
		// Zero total mass divides by zero.
		float invTotalMass = 1f / (m0 + m1);

		// Friction 0 keeps tangent speeds; 1 moves both to the mass-weighted shared value.
		float vf0t = vel0t + Friction * (vel1t - vel0t) * m1 * invTotalMass;
		float vf1t = vel1t + Friction * (vel0t - vel1t) * m0 * invTotalMass;

		// normal velocities
		float vel0n = c0.V.Dot(normalN);
		float vel1n = c1.V.Dot(normalN);

		float normalMomentum = m0 * vel0n + m1 * vel1n;
		
		// Standard 1-D elastic collision along the normal: with equal masses and restitution 1,
		// vel0n 2 and vel1n 0 give 0 and 2.
		float vf0n = (normalMomentum + m1 * CoefficientOfRestitution * (vel1n - vel0n)) * invTotalMass;
		float vf1n = (normalMomentum + m0 * CoefficientOfRestitution * (vel0n - vel1n)) * invTotalMass;

		PlaneVector finalVelocity0t = vf0t * tangN;
		PlaneVector finalVelocity0n = vf0n * normalN;

		PlaneVector finalVelocity1t = vf1t * tangN;
		PlaneVector finalVelocity1n = vf1n * normalN;
		
		PlaneVector finalVelocity0 = finalVelocity0t + finalVelocity0n;
		PlaneVector finalVelocity1 = finalVelocity1t + finalVelocity1n;

		// implement contact velocities immediately
		c0.X += t0 * c0.V;
		c1.X += t0 * c1.V;

		c0.V = finalVelocity0;
		c1.V = finalVelocity1;

		// Run the object with its new velocities for any remaining delta time...
		c0.X += (t1 - t0) * c0.V;
		c1.X += (t1 - t0) * c1.V;
	}
	
}
