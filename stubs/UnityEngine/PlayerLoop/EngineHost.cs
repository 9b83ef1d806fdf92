// Stand-in for the Unity engine: EngineHost, the host's side (scenes, prefabs, input, frames) and the player loop, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Runs the engine for tests and the example: registers scenes and prefabs, feeds input, and runs frames.</summary>
    public static partial class EngineHost
    {
        /// <summary>Real seconds per frame; scaled time advances FrameStep * Time.timeScale.</summary>
        public static float FrameStep = 1f / 30f;
        /// <summary>Exceptions thrown by messages, Invokes and coroutines (each is also logged and the frame goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>What Application.platform answers; only the host sets it (Reset puts back LinuxPlayer).</summary>
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly List<Animation> animations = new List<Animation>();
        static readonly List<AudioSource> sources = new List<AudioSource>();
        static string pendingLevel;
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static int suspend;

        /// <summary>Destroys everything (scene, kept objects, registered prefabs and scenes), resets clocks, time scale, input,
        /// loadedLevelName, Random, the platform and the billing answer, and points PlayerPrefs at prefsFile (or GAME_PLAYERPREFS, or ./game.prefs) and loads it.</summary>
        public static void Reset(string prefsFile = null)
        {
            foreach (var g in scene.ToArray()) MarkDestroyed(g);
            foreach (var g in prefabs.Values) MarkDestroyed(g);
            scene.Clear(); prefabs.Clear(); scenes.Clear(); nextFrame.Clear(); animations.Clear(); sources.Clear();
            coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); pendingOps.Clear(); Exceptions.Clear();
            pendingLevel = null; suspend = 0;
            FrameStep = 1f / 30f;
            Time._time = Time._real = 0; Time.deltaTime = Time.unscaledDeltaTime = 0f; Time.timeScale = 1f; Time.frameCount = 0;
            Input.Clear(); Physics.Reset(); Resources.Reset();
            Application.loadedLevelName = "";
            Random.InitState(0);
            Screen.SetResolution(960, 640, false);
            GUI.matrix = Matrix4x4.identity;
            AndroidJavaObject.PayResultForTests = "4";
            Platform = RuntimePlatform.LinuxPlayer;
            AndroidJavaObject.ActivityCalls.Clear();
            PlayerPrefs.Open(prefsFile);
        }

        /// <summary>The builder runs when Application.LoadLevel(levelName) takes effect. Objects it builds get Awake/OnEnable
        /// after it returns (as a loaded scene's objects do), so it can set their fields first.</summary>
        public static void RegisterScene(string levelName, Action build) => scenes[levelName] = build;

        /// <summary>Takes prefab (and its children) out of the scene: no player loop, not found by GameObject.Find, not destroyed by
        /// LoadLevel. Resources.Load(resourcesPath) returns it; Instantiate of it makes a scene copy.</summary>
        public static void RegisterPrefab(string resourcesPath, GameObject prefab)
        {
            if (prefab.transform.parent != null) prefab.transform.SetParent(null, false);
            TakeOut(prefab);
            prefabs[resourcesPath.Replace('\\', '/').Trim('/')] = prefab;
        }
        static void TakeOut(GameObject g)
        {
            g.inScene = false;
            scene.Remove(g);
            foreach (var c in g.components) if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); CancelInvoke(mb, null); }
            foreach (var ch in g._transform.children) TakeOut(ch.go);
        }

        public static void SetMouse(Vector3 screenPos) => Input.mousePosition = screenPos;
        public static void MouseDown(int button = 0) { Input.held[button] = true; Input.down[button] = true; }
        public static void MouseUp(int button = 0) { Input.held[button] = false; Input.up[button] = true; }
        public static void KeyDown(KeyCode key) { Input.keys.Add(key); Input.keysDown.Add(key); }
        /// <summary>SetMouse, MouseDown, Frame, MouseUp, Frame.</summary>
        public static void Click(Vector3 screenPos) { SetMouse(screenPos); MouseDown(); Frame(); MouseUp(); Frame(); }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        /// <summary>Runs frames for the given real seconds.</summary>
        public static void RunFor(float seconds) { int n = (int)Math.Ceiling(seconds / FrameStep - 1e-4); Frames(n); }
        /// <summary>Runs frames until cond holds (checked before each frame); false if maxFrames ran without it.</summary>
        public static bool RunUntil(Func<bool> cond, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++) { if (cond()) return true; Frame(); }
            return cond();
        }

        /// <summary>One frame: clocks, queued answers, Start, mouse messages, Invoke timers, FixedUpdate, Update, coroutines,
        /// animation/audio clocks, LateUpdate, triggers, end of frame (WaitForEndOfFrame, destroys, level load), then the one-frame input clears.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameStep;
            Time._real += FrameStep;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time._time += Time.deltaTime;

            var queued = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var a in queued) Guard(a);

            Each(null);
            Physics.MouseMessages();
            RunInvokes();
            Each("FixedUpdate");
            Each("Update");
            Resume(false);
            animations.RemoveAll(a => !a.Tick(Time.deltaTime));
            sources.RemoveAll(s => !s.Tick(FrameStep));
            Each("LateUpdate");
            Physics.UpdateTriggers();
            Resume(true);
            RunDestroys();
            if (pendingLevel != null) LoadNow();
            Input.EndFrame();
        }

        internal static void NextFrame(Action a) => nextFrame.Add(a);
        internal static void Track(Animation a) { if (!animations.Contains(a)) animations.Add(a); }
        internal static void Track(AudioSource s) { if (!sources.Contains(s)) sources.Add(s); }

        /// <summary>Start (once) then the message, for each enabled behaviour on an active scene object; msg null runs Starts only.</summary>
        static void Each(string msg)
        {
            foreach (var g in scene.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !Live(mb)) continue;
                    if (!mb.started)
                    {
                        mb.started = true;
                        Call(mb, "Start", null);
                        if (!Live(mb)) continue;
                    }
                    if (msg != null) Call(mb, msg, null);
                }
            }
        }
        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb._enabled && mb.awakened && !mb.go.destroyed && mb.go.activeInHierarchy;

        internal static AsyncOperation RequestLoad(string name)
        {
            pendingLevel = name;
            var op = new AsyncOperation();
            pendingOps.Add(op);
            return op;
        }

        static void LoadNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (var g in scene.ToArray())
                if (!g.destroyed && g._transform._parent == null && !g.keep) DestroyGameObject(g);
            Application.loadedLevelName = name;
            if (scenes.TryGetValue(name, out var build))
            {
                suspend++;
                try { build(); } catch (Exception e) { Report(e); } finally { suspend--; }
            }
            foreach (var g in scene.ToArray()) if (g._transform._parent == null) Wake(g);
            foreach (var op in pendingOps) { op.isDone = true; op.progress = 1f; }
            pendingOps.Clear();
        }

        internal static void AddToScene(GameObject g) { g.inScene = true; scene.Add(g); }

        internal static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }
    }
}
