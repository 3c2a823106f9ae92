/*
 * An animation-event hook that tells the nearest parent MatchMakingView that its animation has
 * finished.
 */
using UnityEngine;

public class MatchMakingPOI : MonoBehaviour
{
	public void AnimationEnd()
	{
		GetComponentInParent<MatchMakingView>().SetAnimationDone();
	}
}
