/*
 * Animator state behaviour that times how long a tutorial state lasts. On exit it logs an
 * analytics event with the stage name, the scene name plus a version suffix, the player ID and the
 * duration.
 */
using System;
using UnityEngine;

public class TutorialAnalytics : StateMachineBehaviour
{
	public string m_name;
	
	DateTime m_enter;
	readonly string TUTORIAL_VERSION = "v1";
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_enter = DateTime.Now;
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		TimeSpan duration = DateTime.Now - m_enter;
		
		Rcs.StringDict info = new Rcs.StringDict();
		info.Add("tutorial_stage", m_name);
		info.Add("tutorial_id", Application.loadedLevelName + "_" + TUTORIAL_VERSION);
		info.Add("ocean_id", InstanceController.PlayerID.ToString());
		// The duration is truncated to whole seconds, so 12.9 seconds is logged as "12".
		info.Add("duration", ((int)duration.TotalSeconds).ToString());
		
		Rcs.Analytics.Log("tutorial_step_complete", info);
	}
}
