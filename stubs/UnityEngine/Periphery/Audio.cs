// Stand-in for the engine (UnityEngine): AudioSource (holds its clip and volume; nothing plays).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get { return false; } }

        public void Play() { }
    }
}
