// Stand-in for the Unity engine (UnityEngine): audio sources that keep their state; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Seconds; 0 means the clip never ends by itself.
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        // Plays when the source comes alive, if it has a clip.
        public bool playOnAwake;

        private bool playing;
        private float startTime;

        // From Play until Stop, or until the clip's length of scaled time has passed.
        public bool isPlaying => playing && (loop || clip == null || clip.length <= 0f || Time.time - startTime < clip.length);

        private void Awake()
        {
            if (playOnAwake && clip != null) Play();
        }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
