// Stand-in for the engine (UnityEngine): ParticleSystem (emits nothing; alive until stopped).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing = true;

        public void Stop(bool withChildren) { playing = false; }
        public bool IsAlive(bool withChildren) { return playing; }
    }
}
