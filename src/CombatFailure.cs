/*
 * Moves the attached object at a linear pace from where it is to the position of loseTxt. When
 * that move ends, it gives the object a short bouncing punch in scale.
 */
using UnityEngine;
using System.Collections;

//播放LOSE文字的后续效果
public class CombatFailure : MonoBehaviour {

    public float speed;                                 //移动属性
    public float delay;
    public Transform loseTxt;

	// Use this for initialization
	void Start () {
        LoseTxtMove(speed, delay, loseTxt.position);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    //文字从上至下移动并反馈弹动效果
    private void LoseTxtMove(float speed, float delay, Vector3 position)
    {
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", speed);
        args.Add("delay", delay);
        args.Add("position", position);
        // iTween sends a message with this method name once the move ends, so the string must
        // match LostTxtMoveOver exactly or the punch step never runs.
        args.Add("oncomplete", "LostTxtMoveOver");
        iTween.MoveTo(gameObject, args);
    }
    //文字效果缩小恢复
    private void LostTxtMoveOver()
    {
        Hashtable objScale = new Hashtable();
        objScale.Add("easeType", iTween.EaseType.easeOutBounce);
        // PunchScale shakes the scale by these amounts and then settles back, so the text
        // stretches mostly on y (0.6) and barely on x (0.05) for 0.8 seconds.
        objScale.Add("x", 0.05f);
        objScale.Add("y", 0.6f);
        objScale.Add("z", 00);
        objScale.Add("time", 0.8f);
        iTween.PunchScale(gameObject, objScale);
    }
}
