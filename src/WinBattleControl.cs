/*
 * Victory-screen intro animated with iTween. Start launches staggered scale-ins for three stars,
 * two labels and two flash objects, and the first two stars also spin in a loop. Each finished
 * scale-in calls VircleScaleOver with the object that finished. That gives it a bounce punch,
 * starts the "Person1" Animator state on the two flash objects, and shrinks and fades this whole
 * object through AnimationController.
 */
using UnityEngine;
using System.Collections;

public class WinBattleControl : MonoBehaviour {

    private const float SCALE = 1.0f;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public GameObject goZZ;
    public GameObject goCG;

    public GameObject flashZZ;
    public GameObject flashCG;

    // Use this for initialization
    void Start()
    {
        // star1 and star2 spin in opposite directions (-720 and +720 degrees on z); iTween's speed
        // is used instead of a fixed time.
        CircleRotate(star1, 300, 0f, -720);
        CircleScale(star1, 7, 0.8f, SCALE);

        CircleRotate(star2, 300, 0f, 720);
        CircleScale(star2, 7, 0.6f, SCALE);

        // Delays stagger the entries: goZZ and flashZZ at 0, star3 at 0.2, goCG and flashCG at
        // 0.4, star2 at 0.6, star1 at 0.8.
        CircleScale(star3, 7, 0.2f, SCALE);

        CircleScale(goZZ, 7, 0f, SCALE);
        CircleScale(goCG, 7, 0.4f, SCALE);

        CircleScale(flashZZ, 7, 0f, SCALE);
        CircleScale(flashCG, 7, 0.4f, SCALE);
    }

    private void CircleRotate(GameObject obj, float speed, float delay, float rotating)
    {
        Hashtable ht = new Hashtable();
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("speed", speed);
        ht.Add("delay", delay);
        ht.Add("looptype", iTween.LoopType.loop);
        ht.Add("z", rotating);
        iTween.RotateTo(obj, ht);
    }

    private void CircleScale(GameObject obj, float speed, float delay, float scale)
    {
        Hashtable ht = new Hashtable();
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("speed", speed);
        ht.Add("delay", delay);
        ht.Add("x", scale);
        ht.Add("y", scale);
        ht.Add("z", scale);
        // iTween finds the callback by name on oncompletetarget, so renaming VircleScaleOver
        // breaks it silently; oncompleteparams hands back the finished object.
        ht.Add("oncomplete", "VircleScaleOver");
        ht.Add("oncompleteparams", obj);
        ht.Add("oncompletetarget", this.gameObject);
        iTween.ScaleTo(obj, ht);
    }

    private void VircleScaleOver(GameObject obj)
    {
        Hashtable ht = new Hashtable();
        ht.Add("easeType", iTween.EaseType.easeOutBounce);
        // Punches each axis by 0.3 over 1.2 seconds with a bounce ease.
        ht.Add("x", 3.0f/10.0f);
        ht.Add("y", 3.0f / 10.0f);
        ht.Add("z", 3.0f / 10.0f);
        ht.Add("time", 1.2f);
        iTween.PunchScale(obj, ht);
        
        // Matched on the transform's name; only these two names must carry an Animator with a
        // "Person1" state.
        switch (obj.transform.name)
        {
            case "ChengGongFlash":
                obj.GetComponent<Animator>().Play("Person1");
                break;
            case "ZuoZhanFlash":
                obj.GetComponent<Animator>().Play("Person1");
                break;
        }

        // Runs once for each of the seven finished scale-ins, so the shrink and fade are started
        // seven times at staggered moments.
        AnimationController.instance.DoScaleTo(this.gameObject,new Vector3(0.85f,0.85f,0.85f),0.9f,1.5f,null,iTween.EaseType.linear,false);
        AnimationController.instance.ChangeAlpha(this.gameObject,0f,0.9f,1.5f,null,iTween.EaseType.linear,false);
    }
}
