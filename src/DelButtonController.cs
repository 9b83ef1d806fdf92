/*
 * Each time the object is enabled, it is placed at vec and, on the next LateUpdate,
 * AnimationController.DoTranslate runs on it with a target 200 units lower in local y, over 0.5
 * seconds after delay.
 */
using UnityEngine;

/// <summary>
/// Del按钮控制器
/// </summary>
public class DelButtonController : MonoBehaviour
{
    public float delay = 0;
    public Vector3 vec;

    private bool startMove;
    private float time = 0.5f;
    private iTween.EaseType type = iTween.EaseType.linear;
    private float gap = 200f;

    void OnEnable()
    {
        // The flag makes the translate run once per enable, on the first LateUpdate after it.
        startMove = true;
    }

    void LateUpdate()
    {
        if (startMove)
        {
            startMove = false;
            DoTranslateFrom();
        }
    }

    private void DoTranslateFrom()
    {
        gameObject.transform.localPosition = vec;
        AnimationController.instance.DoTranslate(gameObject,
            new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - gap, gameObject.transform.localPosition.z),
            time, delay, null, type, true);
    }
}
