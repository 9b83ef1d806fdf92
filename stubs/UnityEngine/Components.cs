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
        public bool CompareTag(string tag) => go != null && go.CompareTag(tag);

        public Renderer renderer => go?.renderer;
        public Collider collider => go?.collider;
        public Animation animation => go?.animation;
        public Camera camera => go?.camera;
        public AudioSource audio => go?.audio;

        public T GetComponent<T>() => go == null ? default : go.GetComponent<T>();
        public Component GetComponent(Type type) => go?.GetComponent(type);
        public Component GetComponent(string type) => go?.GetComponent(type);
        public T[] GetComponents<T>() => go?.GetComponents<T>();
        public Component[] GetComponents(Type type) => go?.GetComponents(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go == null ? default : go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => go?.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go?.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go?.GetComponentsInChildren(type, includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, parameter, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, null, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);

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
        public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
    }

    /// <summary>Game scripts derive from this; the host's player loop sends them Unity's messages by reflection.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started, notified;
        public bool useGUILayout = true;

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName ?? "");
        public bool IsInvoking() => EngineHost.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => EngineHost.IsInvoking(this, methodName ?? "");

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var r = EngineHost.CallForResult(this, methodName, value) as IEnumerator;
            return r == null ? null : EngineHost.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(this, c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => EngineHost.StopCoroutines(this, c => c.method == methodName);
        public void StopAllCoroutines() => EngineHost.StopCoroutines(this, c => true);

        public static void print(object message) => Debug.Log(message);

        internal override void AfterClone(Component src) { awakened = started = notified = false; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f, fieldOfView = 60f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor;
        public int cullingMask = -1;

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
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>Orthographic mapping of screen pixels to world x/y around the camera; the ray runs along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var p = transform.position;
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return new Ray(new Vector3(p.x + (position.x / Screen.width * 2f - 1f) * w, p.y + (position.y / Screen.height * 2f - 1f) * h, p.z), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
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
        public bool enabled { get; set; } = true;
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
    public class SpriteRenderer : Renderer { public Color color = Color.white; }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public float characterSize = 1f;
        public Color color = Color.white;
    }

    /// <summary>Records the state last asked for by Play.</summary>
    public class Animator : Behaviour
    {
        public string playedState;
        public int playedStateHash;
        public float speed = 1f;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { playedState = stateName; playedStateHash = StringToHash(stateName); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { playedState = null; playedStateHash = stateNameHash; }
        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char ch in name ?? "") h = h * 31 + ch;
            return h;
        }
    }
}
