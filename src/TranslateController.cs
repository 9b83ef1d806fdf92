/*
 * Slides this object in from the left on each enable: OnEnable places it gap units left of a fixed
 * spot, and the next Update moves it right by gap.
 */
using UnityEngine;

public class TranslateController : MonoBehaviour
{
    private float time = 0.6f;
    iTween.EaseType type = iTween.EaseType.linear;
    private bool startMove;
    public int gap = 400;
    float delay = 0.1f;

    void OnEnable()
    {
        gameObject.transform.localPosition = new Vector3(-402.8f - gap, -73.2f, -38f);
        startMove = true;
    }
    void Update()
    {
        if (startMove)
        {
            startMove = false;
            DoTranslate();
        }
    }

    private void DoTranslate()
    {
        // With the default gap of 400, x starts at -802.8 and the target is -402.8, reached over
        // 0.6 s after a 0.1 s delay.
        AnimationController.instance.DoTranslateTo(gameObject, new Vector3(gameObject.transform.localPosition.x + gap, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z), time, delay, null, type, true);
    }
}
