/*
 * Shows the aiming reticle's distance to reach with one decimal while a skill is selected, hiding
 * the text when that distance is not positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetDistance : MonoBehaviour {

    Text m_tc;
    AimingReticle m_ar;
    
    // Use this for initialization
	private void Start ()
    {
        m_tc = GetComponent<Text>();
        m_ar = GetComponentInParent<AimingReticle>();
	}
	
	// Update is called once per frame
	private void Update ()
    {
        // With no skill selected, the text keeps its last state.
        if (m_ar.CurrentSkill != null)
        {
            if (m_ar.DistanceToReach > 0f)
            {
                // "F1" rounds to one decimal, so 12.345 shows as 12.3.
                m_tc.text = m_ar.DistanceToReach.ToString("F1");
                m_tc.enabled = true;
            }
            else
            {
                m_tc.enabled = false;
            }
        }
	}
}
