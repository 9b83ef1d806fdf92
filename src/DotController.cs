/*
 * On each enable, both dots are reset to 0.9 scale on the next LateUpdate. Looping iTween
 * ping-pong scales then start: dot1 goes toward 1.5 at once, and dot2 goes toward 1.1 after 0.05
 * s. Each leg takes 0.1 s.
 */
using System.Collections;
using UnityEngine;

public class DotController : MonoBehaviour
{
    public Transform dot1;
    public Transform dot2;

    private bool startMove;
    void OnEnable()
    {
        startMove = true;
    }

    void LateUpdate()
    {
        if (startMove)
        {
            startMove = false;
            // Resetting before scaling gives every enable the same base scale.
            dot1.localScale = new Vector3(0.9f, 0.9f, 1f);
            dot2.localScale = new Vector3(0.9f, 0.9f, 1f);
            ChangeScale();
        }
    }

    private void ChangeScale()
    {
        iTween.ScaleTo(dot1.gameObject, SetScaleParam(new Vector3(1.5f, 1.5f, 1), 0.1f, 0, iTween.EaseType.easeInOutExpo));
        iTween.ScaleTo(dot2.gameObject, SetScaleParam(new Vector3(1.1f, 1.1f, 1), 0.1f, 0.05f, iTween.EaseType.easeInOutExpo));
    }


    /// <summary>
    /// Shared option builder; the pingPong loop type makes each scale run back and forth repeatedly
    /// instead of stopping at the target.
    /// </summary>
    public Hashtable SetScaleParam(Vector3 scale, float moveTime, float delayTime, iTween.EaseType type)
    {
        Hashtable hash = new Hashtable();
        hash.Add("easetype", type);
        hash.Add("looptype", iTween.LoopType.pingPong);
        hash.Add("scale", scale);
        hash.Add("delay", delayTime);
        hash.Add("time", moveTime);
        hash.Add("islocal", true);

        return hash;
    }
}
