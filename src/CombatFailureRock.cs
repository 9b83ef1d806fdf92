/*
 * Starts two tweens on the attached object at once in Start: a rotation about z that repeats for
 * as long as the object lives, and a single scale to 1 on every axis. When the scale tween ends,
 * iTween calls VircleScaleOver by name, and that method adds a bouncing punch of 0.3 on each axis.
 * The speed and delay of each tween come from the inspector fields, so rotation and scaling can
 * start and run independently.
 */
using UnityEngine;
using System.Collections;
//播放战斗失败的背景效果
public class CombatFailureRock : MonoBehaviour {

    public float rotatSspeed;                   //旋转速度，延时
    public float rotatDelay;

    public float scaleSspeed;                   //缩放速度，延时
    public float scaleDelay;
    /// <summary>
    /// Passed as the z target of RotateTo in CircleRotate, in degrees.
    /// </summary>
    private const float ROTATING = -720;   //旋转量720度
    private const float SCALE = 1;              //缩放值倍度

	// Use this for initialization
	void Start () {
        // Both tweens are started in the same frame and run side by side, because one rotates and
        // the other scales.
        CircleRotate(rotatSspeed, rotatDelay, ROTATING);
        CircleScale(scaleSspeed, scaleDelay, SCALE);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    //旋转效果
    private void CircleRotate(float speed, float delay, float rotating)
    {
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", speed);
        args.Add("delay", delay);
        // Loop type loop restarts the rotation from its start each time it finishes, so it never
        // completes and has no oncomplete callback.
        args.Add("looptype", iTween.LoopType.loop);
        args.Add("z", rotating);
        iTween.RotateTo(this.gameObject, args);
    }
    //放大效果
    private void CircleScale(float speed, float delay, float scale)
    {
        Hashtable objScale = new Hashtable();
        objScale.Add("easeType", iTween.EaseType.linear);
        objScale.Add("speed", speed);
        objScale.Add("delay", delay);
        objScale.Add("x", scale);
        objScale.Add("y", scale);
        objScale.Add("z", scale);
        // The message name must match VircleScaleOver exactly for the punch to follow the scale.
        objScale.Add("oncomplete", "VircleScaleOver");
        iTween.ScaleTo(this.gameObject, objScale);
    }
    //放大后反馈弹动效果
    private void VircleScaleOver()
    {
        Hashtable objScale = new Hashtable();
        objScale.Add("easeType", iTween.EaseType.easeOutBounce);
        objScale.Add("x", 0.3f);
        objScale.Add("y", 0.3f);
        objScale.Add("z", 0.3f);
        objScale.Add("time", 1.2f);
        iTween.PunchScale(gameObject, objScale);
    }
}
