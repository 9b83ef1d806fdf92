/*
 * Wraps iTween so each tween gets one option table from Hash: the value under its key, plus time,
 * delay, easetype and islocal. When a callback is given, iTween is told to call OnTweenComplete on
 * this controller's own GameObject with the callback as its parameter, and that method invokes it.
 * Awake stores the component in the static instance, so callers such as ScaleTransparentController
 * depend on the scene object having woken first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画控制器: scene object "AnimationController". Moves, scales, punches and fades objects with
/// iTween and runs the caller's callback when the tween ends. DoTranslate and DoScale tween from
/// the given value back to the current one; the "To" forms tween to it. isLocal is iTween's islocal.
/// </summary>
public class AnimationController : MonoBehaviour
{
    public delegate void DelgateM();

    public static AnimationController instance;

    void Awake()
    {
        // If several exist, the last to wake is kept; calls made before any Awake find instance
        // null.
        instance = this;
    }

    public void DoTranslate(GameObject obj, Vector3 position, float time, float delay, DelgateM callback = null, iTween.EaseType ease = iTween.EaseType.linear, bool isLocal = true)
    {
        // MoveFrom places the object at position at once, then tweens it back to where it stood.
        iTween.MoveFrom(obj, Hash("position", position, time, delay, callback, ease, isLocal));
    }

    public void DoTranslateTo(GameObject obj, Vector3 position, float time, float delay, DelgateM callback = null, iTween.EaseType ease = iTween.EaseType.linear, bool isLocal = true)
    {
        iTween.MoveTo(obj, Hash("position", position, time, delay, callback, ease, isLocal));
    }

    public void DoScale(GameObject obj, Vector3 scale, float time, float delay, DelgateM callback = null, iTween.EaseType ease = iTween.EaseType.linear, bool isLocal = true)
    {
        iTween.ScaleFrom(obj, Hash("scale", scale, time, delay, callback, ease, isLocal));
    }

    public void DoScaleTo(GameObject obj, Vector3 scale, float time, float delay, DelgateM callback = null, iTween.EaseType ease = iTween.EaseType.linear, bool isLocal = true)
    {
        iTween.ScaleTo(obj, Hash("scale", scale, time, delay, callback, ease, isLocal));
    }

    public void DoPunchScale(GameObject obj, Vector3 amount, float time, float delay, DelgateM callback = null, iTween.EaseType ease = iTween.EaseType.linear, bool isLocal = true)
    {
        iTween.PunchScale(obj, Hash("amount", amount, time, delay, callback, ease, isLocal));
    }

    public void DoPunchRotation(GameObject obj, Vector3 amount, float time, float delay, DelgateM callback = null, iTween.EaseType ease = iTween.EaseType.linear, bool isLocal = true)
    {
        iTween.PunchRotation(obj, Hash("amount", amount, time, delay, callback, ease, isLocal));
    }

    public void ChangeAlpha(GameObject obj, float alpha, float time, float delay, DelgateM callback = null, iTween.EaseType ease = iTween.EaseType.linear, bool isLocal = true)
    {
        iTween.FadeTo(obj, Hash("alpha", alpha, time, delay, callback, ease, isLocal));
    }

    private Hashtable Hash(string key, object value, float time, float delay, DelgateM callback, iTween.EaseType ease, bool isLocal)
    {
        Hashtable hash = new Hashtable();
        hash.Add(key, value);
        hash.Add("time", time);
        hash.Add("delay", delay);
        hash.Add("easetype", ease);
        hash.Add("islocal", isLocal);
        // With no callback the oncomplete keys are left out, so nothing is sent when the tween
        // ends.
        if (callback != null)
        {
            hash.Add("oncomplete", "OnTweenComplete");
            // The target is this controller, not the tweened object, because the receiving method
            // lives here.
            hash.Add("oncompletetarget", gameObject);
            hash.Add("oncompleteparams", callback);
        }
        return hash;
    }

    /// <summary>
    /// Found by name, so this name must match the oncomplete string set in Hash.
    /// </summary>
    void OnTweenComplete(DelgateM callback)
    {
        callback();
    }

    public static void RemoveItween(GameObject obj)
    {
        iTween.Stop(obj);
    }

    public static void RemoveItween(List<GameObject> objs)
    {
        foreach (GameObject obj in objs)
        {
            RemoveItween(obj);
        }
    }
}
