/*
 * Fires the animator's TutorialHintEnter trigger m_delay seconds after Start.
 */
using UnityEngine;
using System.Collections;
using Ocean;

public class TutorialHint : MonoBehaviour
{
	
	public float m_delay;
	
	IEnumerator	Start()
	{
		yield return new WaitForSeconds(m_delay);
		
		GetComponent<Animator>().SetTrigger("TutorialHintEnter");
	}
}
