// Stand-in for UnityEngine audio types (Unity engine): AudioClip, AudioSource, AudioListener. Nothing is heard;
// an AudioSource plays from Play until Stop.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0f;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
