/*
 * Runs a door-closing transition. CloseDoor plays a sound and starts a coroutine that slides the
 * two halves together with iTween, scales up a flash effect, and fades two marks out before
 * restoring them. When a half finishes moving, iTween calls OnMoveComplete, which runs the given
 * callback and starts OpenDoor. OpenDoor slides the halves apart and hides the background. Awake
 * stores a static instance for other code, reparents the door under CutControl's userUI and places
 * both halves in their open positions.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 门控制器
/// </summary>
public class DoorController : MonoBehaviour
{
    public delegate void DelgateM();
    public GameObject door;
    public GameObject leftDoor;
    public GameObject rightDoor;
    public GameObject background;
    /// <param name="effect">特效 粒子效果</param>
    public GameObject effect;
    /// <param name="audioEffect">声音效果 粒子效果</param>
    public GameObject audioEffect;
    /// <param name="exclamationMark">感叹号 粒子效果</param>
    public GameObject exclamationMark;


    public static DoorController instance = null;

    /// <summary>
    /// Local x limits: MinLeftX and MaxRightX are the open positions, while MaxLeftX and MinRightX
    /// are the closed positions where the halves meet.
    /// </summary>
    private float MinLeftX = -906.9528f;
    private float MaxLeftX = -314.9562f;
    private float MinRightX = 315.4562f;
    private float MaxRightX = 941.6733f;
    private float effectTime = 0.2f;
    private float delayEffectTime = 0.2f;
    private float moveTime = 0.4f;

    void Awake()
    {
        instance = this;

        effect.SetActive(false);
        // Reads CutControl.instance during Awake, so that instance must already be assigned when
        // this object wakes.
        door.transform.parent = CutControl.instance.userUI.transform;

        door.transform.localPosition = new Vector3(-3.952507f, 14.28571f, 194.0078f);
        door.transform.localScale = new Vector3(0.9841899f, 0.9920635f, 1);

        // Both halves start open, so the first CloseDoor moves them inward.
        leftDoor.transform.localPosition = new Vector3(MinLeftX, leftDoor.transform.localPosition.y, leftDoor.transform.localPosition.z);
        rightDoor.transform.localPosition = new Vector3(MaxRightX, rightDoor.transform.localPosition.y, rightDoor.transform.localPosition.z);
    }

    /// <summary>
    /// 关门
    /// </summary>
    public void CloseDoor(DelgateM callback)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_4") as AudioClip);
        StartCoroutine(CloseDoorForIEnum(callback));
    }
    IEnumerator CloseDoorForIEnum(DelgateM callback)
    {
        background.SetActive(true);
        // Both halves report to OnMoveComplete. The left half carries the caller's callback and
        // the right half carries EmptyMethod, so OnMoveComplete runs twice and starts OpenDoor
        // each time.
        iTween.MoveTo(leftDoor, SetCloseDoorHashParam(callback, MaxLeftX));
        iTween.MoveTo(rightDoor, SetCloseDoorHashParam(EmptyMethod, MinRightX));
        // Timeline: the doors move for 0.4 s, the effect appears at 0.2 s, scales for 0.2 s, and
        // the marks then fade for 0.1 s, ending near 0.5 s.
        yield return new WaitForSeconds(delayEffectTime);
        effect.SetActive(true);
        iTween.ScaleTo(effect, iTween.Hash("scale", new Vector3(2f, 2f, effect.transform.localScale.z),
            "time", effectTime,
            "easetype", iTween.EaseType.easeOutCirc));
        yield return new WaitForSeconds(effectTime);
        iTween.FadeTo(audioEffect, iTween.Hash("amount", 0f,
            "time", 0.1f,
            "easetype", iTween.EaseType.linear));
        iTween.FadeTo(exclamationMark, iTween.Hash("amount", 0f,
            "time", 0.1f,
            "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        // Restores scale and full opacity so the next CloseDoor starts from the same state.
        effect.SetActive(false);
        effect.transform.localScale = new Vector3(1f, 1f, effect.transform.localScale.z);
        audioEffect.renderer.material.color = new Color(1, 1, 1, 1);
        exclamationMark.renderer.material.color = new Color(1, 1, 1, 1);
        // Removes any iTween components still attached to these objects.
        ReMoveITween(effect);
        ReMoveITween(audioEffect);
        ReMoveITween(exclamationMark);
    }

    public void ReMoveITween(GameObject obj)
    {
        iTween tween = obj.GetComponent<iTween>();
        if (tween != null)
        {
            Destroy(tween);
        }
    }

    /// <summary>
    /// 移动完成
    /// </summary>
    public void OnMoveComplete(DelgateM callback)
    {
        // The callback may be null; the door still reopens.
        if (callback != null)
        {
            callback();
        }
        StartCoroutine(OpenDoor());
    }

    /// <summary>
    /// Builds MoveTo options for closing: a 0.4 s local x move with a bounce ease that calls
    /// OnMoveComplete on this object, passing callback as its argument.
    /// </summary>
    private Hashtable SetCloseDoorHashParam(DelgateM callback, float x)
    {
        Hashtable hash = new Hashtable();
        hash.Add("easetype", iTween.EaseType.customEaseOutBounce);
        hash.Add("looptype", iTween.LoopType.none);
        hash.Add("x", x);
        hash.Add("time", moveTime);
        hash.Add("oncomplete", "OnMoveComplete");
        hash.Add("oncompletetarget", this.gameObject);
        hash.Add("oncompleteparams", callback);
        hash.Add("islocal", true);

        return hash;
    }

    /// <summary>
    /// 开门
    /// </summary>
    public IEnumerator OpenDoor()
    {
        yield return new WaitForSeconds(0.2f);
        PlayerPrefs.DeleteKey("BattleType");

        Hashtable hash = new Hashtable();
        hash.Add("easetype", iTween.EaseType.easeInCubic);
        hash.Add("looptype", iTween.LoopType.none);
        hash.Add("x", MinLeftX);
        // Speed is used instead of time, so the duration depends on distance. The left half
        // travels from -314.9562 to -906.9528, about 592 units, which takes about 0.33 s at 1800.
        hash.Add("speed", 1800);
        hash.Add("islocal", true);
        hash.Add("oncomplete", "HideBG");
        hash.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(leftDoor, hash);
        // The same table is reused for the right half with only x changed, so both halves call
        // HideBG when they finish.
        hash["x"] = MaxRightX;
        iTween.MoveTo(rightDoor, hash);
    }

    void HideBG()
    {
        background.SetActive(false);
    }

    /// <summary>
    /// No-op delegate passed with the right half's move.
    /// </summary>
    void EmptyMethod()
    {

    }
}
