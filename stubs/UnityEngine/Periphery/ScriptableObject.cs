// Stand-in for the engine (UnityEngine): ScriptableObject, the base of data objects not attached to a GameObject.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
