/// <summary>
/// Drives the reticle images from the parent AimingReticle each frame. When the skill has no
/// cooldown left and CanHit is set, the green image replaces the white one; otherwise the white
/// image is tinted with m_notInRange (ready but DistanceToReach &gt; 0) or plain white. The shown
/// image fills to 1 - cooldown while red fills to cooldown.
/// </summary>
public class AimingReticleAnimation : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Image m_white;
    public UnityEngine.UI.Image m_red;
    public UnityEngine.UI.Image m_green;
    public UnityEngine.Color m_notInRange;
    UnityEngine.UI.Image m_aiming;

    void Start() 
    {
        m_aiming = m_white;

        m_white.enabled = true;
        m_green.enabled = false;
    }

    void Update()
    {
        AimingReticle reticle = GetComponentInParent< AimingReticle >();
        
        Skill boatSkill = reticle.CurrentSkill;
        float cooldown = boatSkill != null ? boatSkill.TotalCooldown() : 0;

        UnityEngine.UI.Image aiming = m_white;
        
        if ( cooldown <= 0 && reticle.CanHit )
        {
            aiming = m_green;
        }
        else if ( cooldown <= 0 && reticle.DistanceToReach > 0 )
        {
            aiming.color = m_notInRange;
        }
        else
        {
            aiming.color = UnityEngine.Color.white;
        }

        // The old image is disabled only on a change, so exactly one of white and green stays
        // enabled, starting from the white one set in Start.
        if ( aiming != m_aiming)
        {
            m_aiming.enabled = false;

            m_aiming = aiming;
            m_aiming.enabled = true;
        }

        if ( m_aiming.fillAmount != 1 - cooldown)
        {
            m_aiming.fillAmount = 1 - cooldown;
        }

        if ( m_red.fillAmount != cooldown)
        {
            m_red.fillAmount = cooldown;
        }
    }
}
