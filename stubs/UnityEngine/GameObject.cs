// Stand-in for the Unity engine: GameObject (components, activation, lookups, messages), no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true, inScene, keep;
        string _tag = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = new Transform { go = this };
            this.components.Add(_transform);
            EngineHost.AddToScene(this);
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(GameObject source)
        {
            name = source.name; _tag = source._tag; layer = source.layer; _activeSelf = source._activeSelf;
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (_transform?._parent == null || _transform._parent.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) EngineHost.ActiveChanged(this, !was);
        }

        /// <summary>Unity 4: sets the active state of this object and all its children.</summary>
        public void SetActiveRecursively(bool state)
        {
            if (!state && activeInHierarchy) EngineHost.Sleep(this);
            SetAll(this, state);
            if (state) EngineHost.Wake(this);
        }
        static void SetAll(GameObject g, bool state)
        {
            g._activeSelf = state;
            foreach (var ch in g._transform.children) SetAll(ch.go, state);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();
        public Camera camera => GetComponent<Camera>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return _transform;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)EngineHost.Create(componentType);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && inScene && activeInHierarchy) EngineHost.WakeOne(mb);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public T[] GetComponents<T>() => Collect(typeof(T), false, false).ConvertAll(c => (T)(object)c).ToArray();
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var l = Collect(type, true, includeInactive);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect(typeof(T), true, includeInactive).ConvertAll(c => (T)(object)c).ToArray();

        List<Component> Collect(Type type, bool children, bool includeInactive)
        {
            var list = new List<Component>();
            if (children) AddFrom(this, type, includeInactive, list);
            else foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list;
        }
        static void AddFrom(GameObject g, Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (var ch in g._transform.children) AddFrom(ch.go, type, includeInactive, list);
        }

        // Messages (sent only to active objects, as in Unity)
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Lookups over the scene (active objects only; registered prefabs are not in the scene)
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            var parts = name.Trim('/').Split('/');
            foreach (var g in EngineHost.scene)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g._transform._parent;
                int i = parts.Length - 2;
                for (; i >= 0 && t != null && t.go.name == parts[i]; i--) t = t._parent;
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag gives null in this stub, since any string is compared as it is, unlike
        /// Unity, which throws when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in EngineHost.scene) if (!g.destroyed && g._tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// As above, an undefined tag gives an empty array here rather than Unity's exception.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.scene.FindAll(g => !g.destroyed && g._tag == tag && g.activeInHierarchy).ToArray();

        internal override void DestroyNow() => EngineHost.DestroyGameObject(this);
    }
}
