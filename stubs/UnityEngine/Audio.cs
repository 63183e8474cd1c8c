// Stand-in for UnityEngine audio types (Unity engine): AudioClip, AudioSource, AudioListener. Nothing is heard;
// an AudioSource plays from Play until Stop.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length => 0f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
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

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
    }
}
