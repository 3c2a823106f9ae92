/*
 * Shows exactly one of four child reticle objects (low arc, high arc, water surface, line), chosen
 * by the aiming type of the selected skill. Update compares CurrentSkill with the last skill it
 * handled and only re-runs the switch when they differ, so the objects are toggled once per skill
 * change rather than every frame. The other properties are only stored here, and
 * AimingReticleAnimation reads them.
 */
using Ocean.Data;                       // SkillAiming

public class AimingReticle : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject m_lowArc;
    public UnityEngine.GameObject m_highArc;
    public UnityEngine.GameObject m_waterSurface;
    public UnityEngine.GameObject m_line;

    Skill m_oldSkill;

    public Skill CurrentSkill { get; set; }
    public bool CanHit { get; set; }
    public bool Fire { get; set; }
    public float DistanceToReach { get; set; }
    public float DistanceAlpha { get; internal set; }

    void Update()
    {
        // Update activation status to match selected skill
        if (CurrentSkill != null && m_oldSkill != CurrentSkill)
        {
            // Recorded before the switch, so a skill whose aiming type falls to the default case
            // still counts as handled, and the objects that were active stay as they were.
            m_oldSkill = CurrentSkill;

            switch ( CurrentSkill.Static.Aiming )
            {
                // Linked arcs share the low-arc object.
                case SkillAiming.Type.ArcLinked:
                case SkillAiming.Type.ArcLow:
                    m_lowArc.SetActive( true );
                    m_highArc.SetActive( false );
                    m_waterSurface.SetActive( false );
                    m_line.SetActive( false );
                    break;
                case SkillAiming.Type.ArcHigh:
                    m_lowArc.SetActive( false );
                    m_highArc.SetActive( true );
                    m_waterSurface.SetActive( false );
                    m_line.SetActive( false );
                    break;
                case SkillAiming.Type.Ray:
                    // Exact, case-sensitive comparison: any value other than "Line" shows the
                    // water-surface object instead.
                    if ( CurrentSkill.Static.AimingVisualization == "Line" )
                    {
                        m_lowArc.SetActive( false );
                        m_highArc.SetActive( false );
                        m_waterSurface.SetActive( false );
                        m_line.SetActive( true );
                    }
                    else
                    {
                        m_lowArc.SetActive( false );
                        m_highArc.SetActive( false );
                        m_waterSurface.SetActive( true );
                        m_line.SetActive( false );
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
