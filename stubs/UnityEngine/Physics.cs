// Stand-in for the Unity engine: Physics.Raycast against collider boxes, trigger enter/exit and OnMouse* messages, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>Nearest enabled collider on an active object whose world box the ray crosses (boxes behind the origin are missed).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !RayBox(ray, c.bounds, out float d) || d > maxDistance || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
            }
            return hitInfo.collider != null;
        }

        internal static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (var g in EngineHost.scene)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        static bool RayBox(Ray r, Bounds b, out float t)
        {
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            Vector3 mn = b.min, mx = b.max;
            t = 0f;
            for (int a = 0; a < 3; a++)
            {
                double o = r.origin[a], d = r.direction[a];
                if (Math.Abs(d) < 1e-9) { if (o < mn[a] || o > mx[a]) return false; continue; }
                double t1 = (mn[a] - o) / d, t2 = (mx[a] - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmax < 0) return false;
            // A ray that starts inside a box hits it at distance 0 in this stub, while Unity's
            // Raycast does not detect colliders that contain the ray's origin.
            t = (float)Math.Max(tmin, 0);
            return true;
        }

        // Trigger contacts between world boxes, keyed by the pair's instance ids.
        static Dictionary<long, (Collider a, Collider b)> contacts = new Dictionary<long, (Collider, Collider)>();
        static GameObject hover, pressed;

        internal static void Reset() { contacts.Clear(); hover = pressed = null; }

        /// <summary>OnTriggerEnter when two boxes start to overlap, OnTriggerExit when they part or one goes away.</summary>
        internal static void UpdateTriggers()
        {
            var cols = Colliders();
            var boxes = cols.ConvertAll(c => c.bounds);
            var now = new Dictionary<long, (Collider, Collider)>();
            var enter = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Any two overlapping enabled boxes on different objects count as a contact
                    // here, whereas Unity needs one of them to be a trigger and a Rigidbody on one
                    // side. This stub never sends OnTriggerStay.
                    if (a.go == b.go || !boxes[i].Intersects(boxes[j])) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
                    now[key] = (a, b);
                    if (!contacts.ContainsKey(key)) enter.Add((a, b));
                }
            var exit = new List<(Collider, Collider)>();
            foreach (var kv in contacts) if (!now.ContainsKey(kv.Key)) exit.Add(kv.Value);
            contacts = now;
            foreach (var (a, b) in enter) { Touch(a, "OnTriggerEnter", b); Touch(b, "OnTriggerEnter", a); }
            foreach (var (a, b) in exit) { Touch(a, "OnTriggerExit", b); Touch(b, "OnTriggerExit", a); }
        }
        static void Touch(Collider self, string msg, Collider other)
        {
            if (!Object.IsNull(self) && !Object.IsNull(self.go)) EngineHost.Send(self.go, msg, other);
        }

        /// <summary>OnMouseEnter/Over/Exit/Down/Up/UpAsButton to the object whose collider is under the mouse (through Camera.main).</summary>
        internal static void MouseMessages()
        {
            var cam = Camera.main;
            GameObject over = null;
            if (cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit)) over = hit.collider.go;
            if (!ReferenceEquals(over, hover))
            {
                if (!Object.IsNull(hover)) EngineHost.Send(hover, "OnMouseExit", null);
                if (over != null) EngineHost.Send(over, "OnMouseEnter", null);
                hover = over;
            }
            if (over != null) EngineHost.Send(over, "OnMouseOver", null);
            if (Input.GetMouseButtonDown(0) && over != null) { pressed = over; EngineHost.Send(over, "OnMouseDown", null); }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                var p = pressed;
                pressed = null;
                if (!Object.IsNull(p))
                {
                    EngineHost.Send(p, "OnMouseUp", null);
                    if (ReferenceEquals(p, over)) EngineHost.Send(p, "OnMouseUpAsButton", null);
                }
            }
        }
    }
}
