// Stand-in for the Unity engine: Animation with named clips the host adds (state time advances per frame), no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        /// <summary>Seconds; settable here so the host can describe the clip.</summary>
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time, speed = 1f;
        public WrapMode wrapMode;
        public bool enabled;
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    /// <summary>Play starts a clip that runs on scaled time and stops after its length unless it loops;
    /// CrossFadeQueued starts its clip when the playing ones end.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly List<string> queued = new List<string>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode };
            if (this.clip == null) this.clip = clip;
        }
        public AnimationState this[string name] => name != null && states.TryGetValue(name, out var s) ? s : null;

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            var s = this[animation];
            if (s == null) return false;
            // Unlike Unity, where StopSameLayer stops only the states on the same layer, every
            // state is stopped here whatever mode is given.
            foreach (var o in states.Values) o.enabled = false;
            queued.Clear();
            s.enabled = true;
            s.time = 0f;
            EngineHost.Track(this);
            return true;
        }
        /// <summary>
        /// fadeLength is ignored here: the clip switches at once through Play, whereas Unity blends
        /// the weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation, mode);
        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else if (this[animation] != null) queued.Add(animation);
            return this[animation];
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0f; } queued.Clear(); }
        public bool isPlaying { get { foreach (var s in states.Values) if (s.enabled) return true; return false; } }
        /// <summary>
        /// Empty in this stub; Unity's Sample applies the enabled states' current times to the
        /// animated object right away.
        /// </summary>
        public void Sample() { }

        /// <summary>Advances playing states; returns false once nothing plays or waits.</summary>
        internal bool Tick(float dt)
        {
            if (destroyed) return false;
            if (!enabled || !go.activeInHierarchy) return true;
            foreach (var s in states.Values)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                var w = s.wrapMode;
                if ((w == WrapMode.Default || w == WrapMode.Once) && s.time >= s.length) { s.enabled = false; s.time = 0f; }
            }
            if (!isPlaying && queued.Count > 0)
            {
                var next = queued[0];
                var rest = queued.GetRange(1, queued.Count - 1);
                Play(next);
                queued.AddRange(rest);
            }
            return isPlaying;
        }

        internal override void AfterClone(Component src)
        {
            states = new Dictionary<string, AnimationState>();
            foreach (var kv in ((Animation)src).states) states[kv.Key] = kv.Value.Copy();
            if (isPlaying) EngineHost.Track(this);
        }
    }
}
