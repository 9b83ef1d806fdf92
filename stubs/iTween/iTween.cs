// Stand-in for the iTween tween kit: each call adds an iTween component that runs the tween over the player loop's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack,
        easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic,
        easeInBackBig, easeOutBackBig, easeInBackMiddle, easeOutBackMiddle, customEaseOutBounce
    }
    public enum LoopType { none, loop, pingPong }

    // One argument table per running tween (what iTween keeps as its registry).
    public static List<Hashtable> tweens = new List<Hashtable>();

    public string type, method;
    public bool isRunning;
    Hashtable args;
    EaseType ease;
    LoopType loop;
    float time, delay, wait, run, lastReal;
    bool local, realTime, reverse, generated, restarting, dead;
    Vector3 from, to;
    Vector3[] path;
    Renderer[] rends;
    Color[] colFrom, colTo;

    public static Hashtable Hash(params object[] a)
    {
        Hashtable h = new Hashtable();
        // An odd trailing argument is dropped here, while iTween logs an error and returns null.
        for (int i = 0; i + 1 < a.Length; i += 2) h[a[i]] = a[i + 1];
        return h;
    }

    public static void MoveTo(GameObject t, Hashtable a) { Launch(t, a, "move", "to"); }
    public static void MoveFrom(GameObject t, Hashtable a) { Launch(t, a, "move", "from"); }
    public static void ScaleTo(GameObject t, Hashtable a) { Launch(t, a, "scale", "to"); }
    public static void ScaleTo(GameObject t, Vector3 v, float time) { ScaleTo(t, Hash("scale", v, "time", time)); }
    public static void ScaleFrom(GameObject t, Hashtable a) { Launch(t, a, "scale", "from"); }
    public static void RotateTo(GameObject t, Hashtable a) { Launch(t, a, "rotate", "to"); }
    public static void PunchScale(GameObject t, Hashtable a) { Launch(t, a, "punch", "scale"); }
    public static void PunchScale(GameObject t, Vector3 v, float time) { PunchScale(t, Hash("amount", v, "time", time)); }
    public static void PunchPosition(GameObject t, Hashtable a) { Launch(t, a, "punch", "position"); }
    public static void PunchPosition(GameObject t, Vector3 v, float time) { PunchPosition(t, Hash("amount", v, "time", time)); }
    public static void PunchRotation(GameObject t, Hashtable a) { Launch(t, a, "punch", "rotation"); }
    public static void FadeTo(GameObject t, Hashtable a) { Launch(t, a, "color", "to"); }

    public static void Stop(GameObject t) { foreach (iTween i in t.GetComponents<iTween>()) i.Dispose(); }

    // Keys are read in any case, as the game writes both "easetype" and "easeType"; unknown keys are ignored.
    static void Launch(GameObject target, Hashtable a, string type, string method)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in a) h[e.Key] = e.Value;
        iTween t = target.AddComponent<iTween>();
        h["type"] = type; h["method"] = method; h["target"] = target; h["tween"] = t;
        tweens.Add(h);
        t.args = h; t.type = type; t.method = method;
        t.time = t.FloatArg("time", 1f);
        t.delay = t.FloatArg("delay", 0f);
        t.ease = t.Pick("easetype", EaseType.easeOutExpo);
        t.loop = t.Pick("looptype", LoopType.none);
        t.local = t.BoolArg("islocal", false);
        t.realTime = t.BoolArg("ignoretimescale", false);
        t.lastReal = Time.realtimeSinceStartup;
        if (method != "from") return;
        // A "from" tween puts the object at the given values now and runs back to where it was.
        t.Generate();
        Vector3 v = t.from; t.from = t.to; t.to = v;
        Color[] c = t.colFrom; t.colFrom = t.colTo; t.colTo = c;
        t.Apply(0f);
        t.generated = true;
    }

    float FloatArg(string k, float d) { return args[k] != null ? Convert.ToSingle(args[k]) : d; }
    bool BoolArg(string k, bool d) { return args[k] != null ? Convert.ToBoolean(args[k]) : d; }
    Vector3 XYZ(Vector3 v) { return new Vector3(FloatArg("x", v.x), FloatArg("y", v.y), FloatArg("z", v.z)); }
    T Pick<T>(string k, T d) where T : struct
    {
        object o = args[k];
        // An unknown ease or loop name throws here; iTween catches it, logs a warning and uses its
        // default.
        return o is T ? (T)o : o is string ? (T)System.Enum.Parse(typeof(T), (string)o, true) : d;
    }
    Vector3 Vec(string k, Vector3 d, Func<Transform, Vector3> fromTransform)
    {
        object o = args[k];
        return o is Transform ? fromTransform((Transform)o) : o is Vector3 ? (Vector3)o : d;
    }

    void Generate()
    {
        Transform tr = transform;
        float dist;
        switch (type)
        {
            case "move":
                from = local ? tr.localPosition : tr.position;
                if (args["path"] != null)
                {
                    List<Vector3> p = new List<Vector3> { from };
                    foreach (object o in (IEnumerable)args["path"])
                        p.Add(o is Transform ? (local ? ((Transform)o).localPosition : ((Transform)o).position) : (Vector3)o);
                    path = p.ToArray();
                    to = path[path.Length - 1];
                }
                else if (method == "by") to = from + Vec("amount", XYZ(Vector3.zero), null);
                else to = Vec("position", XYZ(from), p => local ? p.localPosition : p.position);
                break;
            case "scale":
                from = tr.localScale;
                if (method == "by") { Vector3 m = Vec("amount", XYZ(new Vector3(1, 1, 1)), null); to = new Vector3(from.x * m.x, from.y * m.y, from.z * m.z); }
                else to = Vec("scale", XYZ(from), s => s.localScale);
                break;
            case "rotate":
                from = local ? tr.localEulerAngles : tr.eulerAngles;
                if (method == "by") to = from + Vec("amount", XYZ(Vector3.zero), null) * 360f;
                else
                {
                    to = Vec("rotation", XYZ(from), r => local ? r.localEulerAngles : r.eulerAngles);
                    to = new Vector3(Clerp(from.x, to.x), Clerp(from.y, to.y), Clerp(from.z, to.z));
                }
                break;
            case "punch":
                from = method == "scale" ? tr.localScale : method == "position" ? tr.localPosition : tr.localEulerAngles;
                to = Vec("amount", XYZ(Vector3.zero), null);
                break;
            case "color":
                rends = BoolArg("includechildren", true) ? GetComponentsInChildren<Renderer>() : GetComponents<Renderer>();
                colFrom = new Color[rends.Length];
                colTo = new Color[rends.Length];
                for (int i = 0; i < rends.Length; i++)
                {
                    Color c = colFrom[i] = rends[i].material.color;
                    colTo[i] = args["color"] is Color ? (Color)args["color"]
                        : new Color(FloatArg("r", c.r), FloatArg("g", c.g), FloatArg("b", c.b), FloatArg("alpha", FloatArg("amount", FloatArg("a", c.a))));
                }
                break;
        }
        if (args["speed"] == null || type == "punch") return;
        if (path != null) { dist = 0; for (int i = 1; i < path.Length; i++) dist += Vector3.Distance(path[i - 1], path[i]); }
        else if (type == "color") dist = rends.Length == 0 ? 0 : Math.Abs(colTo[0].a - colFrom[0].a) + Math.Abs(colTo[0].r - colFrom[0].r) + Math.Abs(colTo[0].g - colFrom[0].g) + Math.Abs(colTo[0].b - colFrom[0].b);
        else dist = Vector3.Distance(from, to);
        time = dist / FloatArg("speed", 1f);
    }

    // Shortest way round, as iTween turns.
    static float Clerp(float start, float end)
    {
        if (end - start < -180) return end + 360;
        if (end - start > 180) return end - 360;
        return end;
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }

    void Apply(float t)
    {
        float p = type == "punch" ? t : Ease(ease, t);
        Transform tr = transform;
        switch (type)
        {
            case "move":
                Vector3 v;
                if (path != null)
                {
                    int n = path.Length - 1, i = Math.Max(0, Math.Min((int)(p * n), n - 1));
                    v = n == 0 ? path[0] : Lerp(path[i], path[i + 1], p * n - i);
                }
                else v = Lerp(from, to, p);
                if (local) tr.localPosition = v; else tr.position = v;
                break;
            case "scale": tr.localScale = Lerp(from, to, p); break;
            case "rotate": if (local) tr.localEulerAngles = Lerp(from, to, p); else tr.eulerAngles = Lerp(from, to, p); break;
            case "punch":
                Vector3 o = from + to * Punch(p);
                if (method == "scale") tr.localScale = o; else if (method == "position") tr.localPosition = o; else tr.localEulerAngles = o;
                break;
            case "color":
                for (int i = 0; i < rends.Length; i++)
                {
                    Color a = colFrom[i], b = colTo[i];
                    rends[i].material.color = new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
                }
                break;
        }
    }

    void Update()
    {
        if (args == null || dead) return;
        float now = Time.realtimeSinceStartup, dt = realTime ? now - lastReal : Time.deltaTime;
        lastReal = now;
        if (!isRunning)
        {
            wait += dt;
            if (wait < delay) return;
            dt = wait - delay;
            TweenStart();
        }
        run += dt;
        float t = time > 0 ? Math.Min(1f, run / time) : 1f;
        Apply(reverse ? 1f - t : t);
        CallBack("onupdate", args["onupdateparams"]);
        if (t < 1f) return;
        isRunning = false;
        if (loop == LoopType.none) Dispose();
        else
        {
            // Loops wait out the delay again and restart without taking new start values.
            if (loop == LoopType.loop) Apply(0f); else reverse = !reverse;
            restarting = true;
            wait = 0;
        }
        CallBack("oncomplete", args["oncompleteparams"]);
    }

    void TweenStart()
    {
        if (!restarting)
        {
            // A new tween replaces a running one of the same kind on this object.
            foreach (iTween i in GetComponents<iTween>())
                if (i != this && i.isRunning && i.type == type) i.Dispose();
            if (!generated) Generate();
            generated = true;
        }
        isRunning = true;
        run = 0;
        CallBack("onstart", args["onstartparams"]);
    }

    // Only method names are called back, on the "...target" object (default: the tweened one), as SendMessage does.
    void CallBack(string k, object param)
    {
        string m = args[k] as string;
        if (m == null) return;
        GameObject target = args[k + "target"] as GameObject ?? gameObject;
        target.SendMessage(m, param, SendMessageOptions.DontRequireReceiver);
    }

    void Dispose()
    {
        dead = true;
        isRunning = false;
        tweens.Remove(args);
        Destroy(this);
    }

    void OnDestroy() { tweens.Remove(args); }

    static float Punch(float t)
    {
        if (t <= 0 || t >= 1) return 0;
        return (float)(Math.Pow(2, -10 * t) * Math.Sin(t * 2 * Math.PI / 0.3));
    }

    // Penner's equations: "easeOut" and "easeInOut" are built from the "easeIn" curve of the same family.
    static float Ease(EaseType e, float t)
    {
        string n = e == EaseType.customEaseOutBounce ? "easeOutBounce" : e.ToString();
        if (e == EaseType.linear) return t;
        if (e == EaseType.spring)
            return (float)((Math.Sin(t * Math.PI * (0.2f + 2.5f * t * t * t)) * Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t)));
        if (n.StartsWith("easeInOut")) return t < 0.5f ? In(n.Substring(9), 2 * t) / 2 : 1 - In(n.Substring(9), 2 - 2 * t) / 2;
        if (n.StartsWith("easeOut")) return 1 - In(n.Substring(7), 1 - t);
        return In(n.Substring(6), t);
    }

    static float In(string family, float t)
    {
        switch (family)
        {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1 - (float)Math.Cos(t * Math.PI / 2);
            case "Expo": return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
            case "Circ": return 1 - (float)Math.Sqrt(Math.Max(0, 1 - t * t));
            case "Back": return Back(t, 1.70158f);
            case "BackMiddle": return Back(t, 2.55f);
            case "BackBig": return Back(t, 3.4f);
            case "Elastic": return t <= 0 || t >= 1 ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
            default: return 1 - OutBounce(1 - t);
        }
    }

    static float Back(float t, float s) { return t * t * ((s + 1) * t - s); }

    static float OutBounce(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + .984375f;
    }
}
