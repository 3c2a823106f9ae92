/*
 * Checks the angle helpers in Maths: wrapping radians and degrees into one turn, the signed
 * shortest difference, and interpolation that takes the short way round.
 */
using System;
using Xunit;

public class MathsTests
{
    const float PI = (float)Math.PI;

    [Fact]
    public void WrapAngleKeepsMinusPiToPiAndWrapsTheRest()
    {
        Assert.Equal(PI, Maths.WrapAngle(PI));
        Assert.Equal(-PI, Maths.WrapAngle(-PI));
        // 4 lies past π, so one TAU comes off: 4 − 6.2832 ≈ −2.2832.
        Assert.Equal(4f - Maths.TAU, Maths.WrapAngle(4f), 5);
        Assert.Equal(Maths.TAU - 4f, Maths.WrapAngle(-4f), 5);
        Assert.Equal(1f, Maths.WrapAngle(1f + 10 * Maths.TAU), 3);
        // From −3 to 3 the short way crosses ±π, so the difference is 6 − TAU ≈ −0.2832 rather
        // than +6.
        Assert.Equal(6f - Maths.TAU, Maths.DeltaAngle(-3f, 3f), 5);
    }

    [Fact]
    public void WrapAngleDegLandsInMinus180To180()
    {
        // Unlike the radian version, which keeps both π and −π, 180 and −180 both come back as
        // −180, so the degree range includes −180 and excludes 180.
        Assert.Equal(-180f, Maths.WrapAngleDeg(180f));
        Assert.Equal(-180f, Maths.WrapAngleDeg(-180f));
        Assert.Equal(170f, Maths.WrapAngleDeg(-190f));
        Assert.Equal(-1f, Maths.WrapAngleDeg(719f));
        Assert.Equal(45f, Maths.WrapAngleDeg(45f));
    }

    [Fact]
    public void LerpAngleTurnsTheShortWayWithoutWrapping()
    {
        Assert.Equal(0.5f, Maths.LerpAngle(0f, 1f, 0.5f), 5);
        // The short way from 3 to −3 is +0.2832, so halfway is 3 + 0.1416 ≈ π.
        Assert.Equal(PI, Maths.LerpAngle(3f, -3f, 0.5f), 5);
        Assert.Equal(3f + Maths.TAU - 6f, Maths.LerpAngle(3f, -3f, 1f), 5);
        // With t = 7 the result is the same as at t = 1, so t is clamped to 1, and the end value
        // is not wrapped back into range.
        Assert.Equal(-3f - (Maths.TAU - 6f), Maths.LerpAngle(-3f, 3f, 7f), 5);
        Assert.Equal(-3f, Maths.LerpAngle(-3f, 3f, -1f));
    }
}
