// Stand-in for the engine (UnityEngine): EventSystem (holds its drag threshold; no input device feeds it).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        [SerializeField] int m_DragThreshold = 5;

        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }
    }
}
