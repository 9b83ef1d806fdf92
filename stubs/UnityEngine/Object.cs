// Stand-in for the Unity engine: Object (identity, == null after destroy, Destroy, Instantiate by cloning), attributes, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string _name;
        internal bool destroyed;

        public virtual string name { get => _name ?? ""; set => _name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation);

        /// <summary>Takes effect at the end of the frame, or t seconds (scaled) later.</summary>
        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) EngineHost.QueueDestroy(obj, t); }
        /// <summary>
        /// This stub ignores allowDestroyingAssets and flags any object as destroyed, whereas Unity
        /// refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (!IsNull(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() => destroyed = true;

        public static void DontDestroyOnLoad(Object target)
        {
            // Called on a child object, this stub marks the root of its hierarchy as kept; Unity
            // only accepts root objects and logs a warning for any other. Any target that is
            // neither a GameObject nor a Component is ignored here.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go)) go.transform.root.gameObject.keep = true;
        }

        internal void Renew() { id = ++nextId; destroyed = false; }
        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.Renew(); return o; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>AddComponent adds the required components first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    /// <summary>Instantiate: copies an object tree with its components and every instance field, remapping
    /// references that point inside the tree (also inside arrays and List&lt;T&gt;) to the copies.</summary>
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return CloneTree(g, pos, rot);
            if (original is Component c)
            {
                var copy = CloneTree(c.gameObject, pos, rot);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            var asset = original is Material m ? new Material(m) : original.ShallowCopy();
            asset.name = original.name + "(Clone)";
            return asset;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var ch in go.transform.children) Collect(ch.gameObject, list);
        }

        static GameObject CloneTree(GameObject root, Vector3? pos, Quaternion? rot)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var originals = new List<GameObject>();
            Collect(root, originals);
            foreach (var o in originals)
            {
                var n = new GameObject(o);
                map[o] = n;
                foreach (var c in o.components)
                {
                    var nc = (Component)EngineHost.Create(c.GetType());
                    nc.go = n;
                    n.components.Add(nc);
                    if (nc is Transform t) n._transform = t;
                    map[c] = nc;
                }
            }
            foreach (var o in originals)
                foreach (var c in o.components)
                {
                    var nc = (Component)map[c];
                    CopyFields(c, nc, map, 0);
                    nc.AfterClone(c);
                }
            var r = (GameObject)map[root];
            r.name = root.name + "(Clone)";
            var rt = r.transform;
            rt._parent = null;
            rt._localPosition = pos ?? root.transform.position;
            rt._localRotation = rot ?? root.transform.rotation;
            foreach (var o in originals) EngineHost.AddToScene((GameObject)map[o]);
            EngineHost.Wake(r);
            return r;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(fi.FieldType)) list.Add(fi);
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
            {
                object v = f.GetValue(src);
                // Every instance field is carried over, private and NonSerialized ones included,
                // whereas Unity's Instantiate copies only serialized fields and leaves the others
                // at their constructor values.
                if (v == null || v is string || v is Object || f.FieldType.IsValueType || v is Array || IsList(v) || Serializable(v))
                    f.SetValue(dst, Copy(v, map, depth));
                else if (f.GetValue(dst) == null)
                    f.SetValue(dst, v); // not serialized by Unity: keep the constructor's own value if it made one
            }
        }

        static bool IsList(object v) => v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>);
        static bool Serializable(object v)
        {
            var t = v.GetType();
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) && !(v is Delegate) && t.Assembly != typeof(object).Assembly;
        }

        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case string _: return v;
                case Array a:
                    var b = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < b.Length; i++) b.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return b;
            }
            if (v.GetType().IsValueType) return v;
            if (IsList(v))
            {
                var l = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in (IList)v) l.Add(Copy(item, map, depth));
                return l;
            }
            // Nesting of serializable objects is cut off after 8 levels here, below the 10 levels
            // that Unity's serializer allows.
            if (depth < 8 && Serializable(v))
            {
                var n = memberwise.Invoke(v, null);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
