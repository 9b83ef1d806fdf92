/*
 * A tip window animates in whenever this object is enabled and animates out when the background
 * button is clicked. Start moves the window under the user UI root at a fixed local pose and
 * records that pose. OnEnable clears the background alpha and raises a flag, which LateUpdate
 * turns into the intro. The static initialComplete is false during Start's setup and true after
 * it.
 */
using UnityEngine;

public class TipsWinController : MonoBehaviour
{
    public UIButton bgBtn;
    public UIButton tipsWin;
    private static float time = 0.6f;
    private static iTween.EaseType type = iTween.EaseType.easeInBackBig;
    public static bool initialComplete;
    public Transform background;
    private GameObject parent;
    private float delay;
    private bool startMove;
    private Vector3 originalPos;
    private Vector3 originalScale;

    void OnEnable()
    {
        background.renderer.material.color = new Color(background.renderer.material.color.r, background.renderer.material.color.g, background.renderer.material.color.b, 0f);
        startMove = true;
        bgBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }
    void Start()
    {
        initialComplete = false;

        bgBtn.SetValueChangedDelegate(OnBtnClick);
        parent = CutControl.instance.userUI;
        tipsWin.transform.parent = parent.transform;
        tipsWin.transform.localPosition = new Vector3(-2.328f, -55.086f, -2000);
        tipsWin.transform.localScale = new Vector3(1f, 1f, 1f);
        originalPos = new Vector3(-2.328f, -55.086f, -2000);
        originalScale = new Vector3(1f, 1f, 1f);
        initialComplete = true;
    }

    void LateUpdate()
    {
        if (startMove)
        {
            startMove = false;
            // LateUpdate always comes after Start, so originalScale is already recorded for the
            // first intro, even though OnEnable runs before Start.
            DoScaleFrom(tipsWin.gameObject);
        }
    }

    public void OnBtnClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
        AnimationController.instance.ChangeAlpha(background.gameObject, 0f, time, 0f, null, iTween.EaseType.linear, true);
        // The window shrinks to 0.2 over 0.6 s with easeInBackBig while the background fades out.
        // The callback then restores the scale for the next intro, hides the window, and calls
        // LoadResourceController.CallBack last.
        AnimationController.instance.DoScaleTo(tipsWin.gameObject, new Vector3(0.2f, 0.2f, tipsWin.transform.localScale.z), time, 0f, delegate
        {
            tipsWin.transform.localScale = originalScale;
            tipsWin.gameObject.SetActive(false);
            LoadResourceController.CallBack();
        }, type, true);

    }

    public void DoScaleFrom(GameObject obj)
    {
        // The button stays DISABLED until the intro's completion callback sets it back to NORMAL.
        bgBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        background.renderer.material.color = new Color(background.renderer.material.color.r, background.renderer.material.color.g, background.renderer.material.color.b, 0f);
        AnimationController.instance.ChangeAlpha(background.gameObject, 1f, time, 0f, null, iTween.EaseType.linear, true);
        obj.transform.localScale = originalScale;
        AnimationController.instance.DoScale(obj, new Vector3(0.2f, 0.2f, obj.transform.localScale.z), time, 0f, delegate
        {
            bgBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }, iTween.EaseType.easeOutBackBig, true);
    }
}
