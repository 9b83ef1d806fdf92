// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, Camera, Collider, Renderer, TextMesh, Animator, no rendering.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?._transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go?.tag; set { if (go != null) go.tag = value; } }

        public Renderer renderer => go?.renderer;
        public Collider collider => go?.collider;
        public Animation animation => go?.animation;
        public Camera camera => go?.camera;

        public T GetComponent<T>() => go == null ? default : go.GetComponent<T>();
        public Component GetComponent(Type type) => go?.GetComponent(type);
        public Component GetComponent(string type) => go?.GetComponent(type);
        public T[] GetComponents<T>() => go?.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go == null ? default : go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go?.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);

        /// <summary>Fixes engine state after Instantiate copied every field from src.</summary>
        internal virtual void AfterClone(Component src) { }
        internal override void DestroyNow() => EngineHost.DestroyComponent(this);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled != value) { _enabled = value; if (this is MonoBehaviour mb) EngineHost.EnabledChanged(mb); } }
        }
    }

    /// <summary>Game scripts derive from this; the host's player loop sends them Unity's messages by reflection.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started, notified;

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName ?? "");

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);

        public static void print(object message) => Debug.Log(message);

        internal override void AfterClone(Component src) { awakened = started = notified = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in EngineHost.scene)
                    if (!g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent(typeof(Camera)) is Camera c && c.enabled) return c;
                return null;
            }
        }
        public static Camera mainCamera => main;

        /// <summary>Orthographic mapping of screen pixels to world x/y around the camera; the ray runs along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Unlike Unity, which casts perspective rays from the field of view unless the camera
            // is orthographic, every ray here is orthographic; e.g. at 960x640 with size 5, w is
            // 7.5, so pixel (960, 320) maps to x = p.x + 7.5 and y = p.y.
            var p = transform.position;
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return new Ray(new Vector3(p.x + (position.x / Screen.width * 2f - 1f) * w, p.y + (position.y / Screen.height * 2f - 1f) * h, p.z), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>World box: the transform's position and lossy scale (BoxCollider adds center and size).</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size)));
    }

    /// <summary>Holds materials; the first access to material/materials gives this renderer its own copies.</summary>
    public class Renderer : Component
    {
        internal Material[] shared = new Material[0];
        internal bool[] owned = new bool[0];

        public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set { Ensure(1); shared[0] = value; owned[0] = false; } }
        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])value.Clone(); owned = new bool[shared.Length]; } }
        public Material material { get { Ensure(1); return Own(0); } set { Ensure(1); shared[0] = value; owned[0] = true; } }
        public Material[] materials
        {
            get { for (int i = 0; i < shared.Length; i++) Own(i); return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); owned = new bool[shared.Length]; for (int i = 0; i < owned.Length; i++) owned[i] = true; }
        }
        void Ensure(int n) { if (shared.Length < n) { Array.Resize(ref shared, n); Array.Resize(ref owned, n); } }
        Material Own(int i)
        {
            if (!owned[i])
            {
                shared[i] = shared[i] == null ? new Material() : new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                owned[i] = true;
            }
            return shared[i];
        }
        internal override void AfterClone(Component src) { owned = new bool[shared.Length]; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
    }

    /// <summary>Records the state last asked for by Play.</summary>
    public class Animator : Behaviour
    {
        public string playedState;
        public int playedStateHash;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { playedState = stateName; playedStateHash = StringToHash(stateName); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { playedState = null; playedStateHash = stateNameHash; }
        /// <summary>
        /// This hash need not equal Unity's for the same name, so a hash value taken from Unity
        /// would not match; e.g. "A" gives 17 * 31 + 65 = 592.
        /// </summary>
        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char ch in name ?? "") h = h * 31 + ch;
            return h;
        }
    }
}
