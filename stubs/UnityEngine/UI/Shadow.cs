// Stand-in for the engine (UnityEngine): BaseMeshEffect and Shadow (hold their settings; nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);

        public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
    }
}
