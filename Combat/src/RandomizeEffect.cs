/*
 * On Awake, swaps itself for one randomly chosen prefab, placed at its pose under its parent, then
 * destroys itself; a null or empty list leaves it in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomizeEffect : MonoBehaviour
{
	public List<GameObject> m_prefabs;

	void Awake()
	{
		if (m_prefabs != null && m_prefabs.Count > 0)
		{
			var f = m_prefabs[Random.Range(0, m_prefabs.Count)];
			if (f == null)
			{
				Debug.LogError("RandomizeEffect " + name + " tried to instantiate null effect!");
			}
			else
			{
				GameObject effect = Instantiate(f, transform.position, transform.rotation);
                effect.transform.SetParent(transform.parent, true);
				effect.AddComponent<EffectBehaviour>();
			}
			Destroy(gameObject);
		}
	}
}
