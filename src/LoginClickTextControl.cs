/*
 * On the login screen, the background scales to 1 over 0.4 seconds, and one second after Start the
 * start text fades in over 0.6 seconds. When that fade ends, the shine text pulses between its
 * alpha and 0.6 in a ping-pong loop, and gameStart, hidden in Awake, becomes active.
 */
using UnityEngine;
using System.Collections;

//登陆界面开始按钮的显示效果
public class LoginClickTextControl : MonoBehaviour

{
	public Transform background;                      //背景
	public Transform startText;                       // 开始按钮
    public Transform startTextShine;                 //开始点击文字
    public GameObject gameStart;                     //开始事件

	// Use this for initialization
	void Awake () {

        // Hidden here so the start event cannot be used before AnimationEnd turns it on.
        gameStart.SetActive(false);
	}
	
	// Use this for initialization
	void Start ()
    {
		iTween.ScaleTo(background.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.4f);
        Invoke("ShowGameStartButton", 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}
    //界面开始按钮闪烁
    void ShowGameStartButton()
    {
        Hashtable ht = new Hashtable();
        ht.Add("amount", 1.0f);
        ht.Add("time", 0.6f);
        ht.Add("oncomplete", "AnimationEnd");
        // The fade runs on startText, so without this target iTween would send AnimationEnd to
        // startText instead of to this component.
        ht.Add("oncompletetarget", gameObject);
        iTween.FadeTo(startText.gameObject, ht);
    }
    void AnimationEnd()
    {
        Hashtable ht = new Hashtable();
        ht.Add("amount", 0.6f);
        ht.Add("time", 1.0f);
        ht.Add("looptype", iTween.LoopType.pingPong);
        iTween.FadeTo(startTextShine.gameObject, ht);
        gameStart.SetActive(true);
    }
}
