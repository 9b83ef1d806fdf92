// Stand-in for the Unity engine: AudioSource and AudioClip (playing is recorded and timed, no sound), no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds (read from a .wav header when loaded from Resources; 0 for a blank file).</summary>
        public float length { get; set; }
    }

    /// <summary>Play records the clip and plays it for clip.length real seconds (forever when loop).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip started by Play, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            if (clip == null) return;
            played.Add(clip);
            isPlaying = true;
            time = 0f;
            EngineHost.Track(this);
        }
        public void Stop() { isPlaying = false; time = 0f; }

        internal bool Tick(float realDt)
        {
            if (destroyed || !isPlaying) return false;
            time += realDt * System.Math.Abs(pitch);
            if (!loop && (clip == null || time >= clip.length)) Stop();
            return isPlaying;
        }
        internal override void AfterClone(Component src) { isPlaying = false; played.Clear(); }
    }
}
