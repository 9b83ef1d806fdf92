/*
 * Drives the lose-tips dialog. Start attaches it under the user UI at a fixed position and scale
 * and wires the two buttons. Each enable resets the lose count through
 * UserProfileManager.SetLose(0), and the following LateUpdate fades the background in and scales
 * the dialog. Both buttons shrink the dialog and fade the background out, then hide it and restore
 * its scale. Confirm also passes its button to CutControl's click handler.
 */
using UnityEngine;

public class LoseTipsController : MonoBehaviour
{
    public GameObject loseTips;
    public UIButton cancelButton;
    public UIButton confirmButton;
    public UIButton dialogBG;

    // Use this for initialization
    void Start()
    {
        confirmButton.SetValueChangedDelegate(Confirm);
        cancelButton.SetValueChangedDelegate(Close);
        loseTips.transform.parent = CutControl.instance.userUI.transform;
        loseTips.transform.localPosition = new Vector3(0, -56.19f, -2000);
        loseTips.transform.localScale = new Vector3(1, 1, 53);
        originalPos = new Vector3(0, -56.19f, -2000);
        originalScale = new Vector3(1, 1, 53);
    }


    /* 设置属性以便于动画播放  */
    private bool startMove = false;
    /// <summary>
    /// Recorded in Start; the scale is restored after each close so that the next opening starts
    /// from it.
    /// </summary>
    private Vector3 originalPos;
    private Vector3 originalScale;

    float delay = 0.005f;
    float time = 0.6f;
    iTween.EaseType type = iTween.EaseType.easeOutBack;
    private void OnEnable()
    {
        startMove = true;
        UserProfileManager.SetLose(0);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (startMove)
        {
            startMove = false;
            DoChange();
        }
    }

    public void OpeniceCreamDialog(IUIObject obj)
    {
        loseTips.SetActive(true);
    }

    private void Confirm(IUIObject obj)
    {
        // The tag is set before the button reaches CutControl.instance.OnButtonClick, which runs
        // only after the closing animation completes.
        obj.transform.tag = "Research";
        DelayedClose(obj);
    }

    private void Close(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
        AnimationController.instance.DoScaleTo(loseTips, new Vector3(0.2f, 0.2f, loseTips.transform.localScale.z), SkillUpgrade.time, 0, delegate
        {
            cancelButton.gameObject.SetActive(true);
            confirmButton.gameObject.SetActive(true);
            loseTips.SetActive(false);
            // The buttons are re-enabled and the scale restored here, after the shrink, so the
            // dialog is ready for its next enable.
            loseTips.transform.localScale = originalScale;
        }, iTween.EaseType.easeInBackBig);
        AnimationController.instance.ChangeAlpha(dialogBG.gameObject, 0, SkillUpgrade.time, 0, null, iTween.EaseType.linear);
    }
    private void DelayedClose(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
        AnimationController.instance.DoScaleTo(loseTips, new Vector3(0.2f, 0.2f, loseTips.transform.localScale.z), SkillUpgrade.time, 0, delegate
        {
            cancelButton.gameObject.SetActive(true);
            confirmButton.gameObject.SetActive(true);
            loseTips.SetActive(false);
            loseTips.transform.localScale = originalScale;
            CutControl.instance.OnButtonClick(obj);
        }, iTween.EaseType.easeInBackBig);
        AnimationController.instance.ChangeAlpha(dialogBG.gameObject, 0, SkillUpgrade.time, 0, null, iTween.EaseType.linear);
    }

    private void DoChange()
    {
        // Alpha is forced to 0 first, so the background always fades in from transparent to opaque
        // over time, which is 0.6 seconds.
        dialogBG.renderer.material.color = new Color(dialogBG.renderer.material.color.r, dialogBG.renderer.material.color.g, dialogBG.renderer.material.color.b, 0);
        AnimationController.instance.ChangeAlpha(dialogBG.gameObject, 1, time, 0, null, iTween.EaseType.linear);
        loseTips.transform.localScale = originalScale;
        AnimationController.instance.DoScale(loseTips, new Vector3(0.2f, 0.2f, loseTips.transform.localScale.z), time, 0, null, iTween.EaseType.easeOutBackBig);
    }
}
