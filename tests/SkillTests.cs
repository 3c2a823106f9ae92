using SkillData = Ocean.Proto.SkillData;
using UnityEngine;
using Xunit;

// The light cannon (an arc: range 10 to 120, peak 8, speed 60, cooldown 2.5) and the torpedo (straight: range 0 to 160,
// speed 25) from the shipped tables, on the clock of an unconnected RealtimeConnection.
public class SkillTests
{
    readonly Skill m_cannon, m_torpedo;

    public SkillTests()
    {
        EngineHost.Reset();
        Assert.Equal("", StaticDataTests.LoadShipped());
        new GameObject("Bootstrap").AddComponent<RealtimeConnection>();
        SkillSystem.ResetGlobalCooldown();
        m_cannon = new Skill(new SkillData { item_type_id = BaseItemRow.GetRow<ItemRow>("CANNON_LIGHT").ID });
        m_torpedo = new Skill(new SkillData { item_type_id = BaseItemRow.GetRow<ItemRow>("TORPEDO").ID });
    }

    static uint FrameIn(float seconds)
    {
        return (uint)(RealtimeConnection.Instance.RTC.FrameId() + seconds * 30);
    }

    [Fact]
    public void TotalCooldownIsTheLargestShareOfAWaitLeft()
    {
        Assert.Equal(0f, m_cannon.TotalCooldown());
        // a wait shorter than the table's cooldown is measured against the cooldown, a longer one against itself
        m_cannon.SetCooldownFromEnd(FrameIn(1.5f));
        Assert.InRange(m_cannon.TotalCooldown(), 0.55f, 0.6f);
        m_cannon.SetCooldownFromEnd(FrameIn(4f));
        Assert.InRange(m_cannon.TotalCooldown(), 0.97f, 1f);
        RealtimeTests.Advance(2);
        Assert.InRange(m_cannon.TotalCooldown(), 0.47f, 0.5f);
        m_cannon.SetCooldownFromEnd(0);
        Assert.Equal(0f, m_cannon.TotalCooldown());
        // the global cooldown and a running stun hold every skill
        SkillSystem.SetGlobalCooldownFromBegin(FrameIn(0f));
        Assert.InRange(m_torpedo.TotalCooldown(), 0.9f, 1f);
        SkillSystem.ResetGlobalCooldown();
        SkillSystem.SetStun(FrameIn(1f), FrameIn(2f));
        Assert.Equal(0f, m_torpedo.TotalCooldown());
        SkillSystem.SetStun(FrameIn(0f), FrameIn(2f));
        Assert.InRange(m_torpedo.TotalCooldown(), 0.97f, 1f);
        SkillSystem.ResetGlobalCooldown();
    }

    // Where the shot comes back down to the height it aims at.
    static Vector3 Landing(Skill skill, Vector3 from, Vector3 velocity, float height)
    {
        // y(t) = from.y + vy t - g t² / 2 = height, the later root
        float g = skill.m_gravity, c = from.y - height;
        float t = (velocity.y + Mathf.Sqrt(velocity.y * velocity.y + 2f * g * c)) / g;
        return skill.CalculateProjectilePosition(t, from, velocity);
    }

    [Fact]
    public void ArcInRangeLandsOnTheTarget()
    {
        var from = new Vector3(5f, 2f, -3f);
        var target = new Vector3(5f + 36f, 0.5f, -3f + 48f);
        Assert.True(m_cannon.CalculateProjectileFiringVector(from, target, out var velocity));
        var landing = Landing(m_cannon, from, velocity, target.y);
        Assert.True((target - landing).magnitude < 0.01f, landing.ToString());
        // at the longest range it leaves at the projectile speed across the water
        m_cannon.CalculateProjectileFiringVector(Vector3.zero, new Vector3(120f, 0f, 0f), out velocity);
        Assert.Equal(60f, velocity.x, 3);
    }

    [Fact]
    public void OutOfRangeOrAboveTheArcFailsAndShootsAsFarAsAllowed()
    {
        Assert.False(m_cannon.CalculateProjectileFiringVector(Vector3.zero, new Vector3(0f, 0f, 300f), out var velocity));
        Assert.Equal(120f, Landing(m_cannon, Vector3.zero, velocity, 0f).z, 2);
        Assert.False(m_cannon.CalculateProjectileFiringVector(Vector3.zero, new Vector3(4f, 0f, 0f), out velocity));
        Assert.Equal(10f, Landing(m_cannon, Vector3.zero, velocity, 0f).x, 2);
        Assert.False(m_cannon.CalculateProjectileFiringVector(Vector3.zero, new Vector3(60f, 30f, 0f), out velocity));
        // a straight shot flies toward the target at its speed either way
        Assert.True(m_torpedo.CalculateProjectileFiringVector(Vector3.zero, new Vector3(30f, 0f, 40f), out velocity));
        Assert.True((new Vector3(15f, 0f, 20f) - velocity).magnitude < 0.001f);
        Assert.False(m_torpedo.CalculateProjectileFiringVector(Vector3.zero, new Vector3(300f, 0f, 400f), out velocity));
        Assert.True((new Vector3(15f, 0f, 20f) - velocity).magnitude < 0.001f);
    }
}
