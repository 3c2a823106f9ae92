/*
 * Stops an effect's child particle systems and destroys the object once none of them is alive.
 */
using UnityEngine;

public class EffectBehaviour : MonoBehaviour {

    private ParticleSystem[] m_particleSystems;

	// Use this for initialization
	void Awake ()
    {
        m_particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    public void Stop()
    {
        // An inactive object gets no Update to clean it up, so it is destroyed at once.
        if (!gameObject.activeInHierarchy)
        {
            Destroy(gameObject);
            return;
        }

        for(int i = 0; i < m_particleSystems.Length; i++)
        {
            m_particleSystems[i].Stop(true);
        }
    }

    private void Update()
    {
        for(int i = 0; i < m_particleSystems.Length; i++)
        {
            // One live system is enough to keep the object for another frame.
            if (m_particleSystems[i].IsAlive(true))
            {
                return;
            }
        }
        Destroy(gameObject);
    }
}
