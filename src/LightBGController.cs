/*
 * Makes the object's material pulse in transparency: each time it is enabled, the next Update sets
 * alpha to 1 and starts a looping iTween fade between full and 0.3 opacity.
 */
using UnityEngine;
using System.Collections;

public class LightBGController : MonoBehaviour
{
    private bool startMove = false;
    private void OnEnable()
    {
        startMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (startMove)
        {
            startMove = false;
            ChangeTransparent();
        }
    }

    private void ChangeTransparent()
    {
        gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r, gameObject.renderer.material.color.g, gameObject.renderer.material.color.b, 1);

        iTween.FadeTo(gameObject, SetFadeParam(0.3f, 1f, 0, iTween.EaseType.linear));
    }

    public Hashtable SetFadeParam(float alpha, float moveTime, float delayTime, iTween.EaseType type)
    {
        Hashtable hash = new Hashtable();
        hash.Add("easetype", type);
        // pingPong loops the fade back and forth, so alpha swings between 1 and 0.3, one second
        // each way.
        hash.Add("looptype", iTween.LoopType.pingPong);
        hash.Add("alpha", alpha);
        hash.Add("delay",delayTime);
        hash.Add("time", moveTime);
        hash.Add("islocal", true);
        return hash;
    }
}
