// Stand-in for the Unity engine: a sound source; it keeps its pitch and whether it was told to play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }
}
