// Stand-in for the engine (UnityEngine): layout components (hold their settings; no layout pass runs).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }

    /// <summary>
    /// Empty here. Unity's grid has cell size, spacing and constraint settings and arranges its
    /// children.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
    }

    public class LayoutElement : UIBehaviour
    {
        [SerializeField] float m_MinWidth = -1f;
        [SerializeField] float m_PreferredWidth = -1f;
        [SerializeField] float m_PreferredHeight = -1f;

        public float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
        public float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
    }
}
