/*
 * Runs the open and close animation of a gold dialog. Start moves the dialog under CutControl's
 * userUI. Each time this component is enabled it sets a flag; the next LateUpdate clears it, fades
 * dialogBG in from zero alpha and starts the dialog's scale tween. That same LateUpdate also sets
 * the scroll list's slider to 0 and switches the list off and on. CloseDialog plays a sound, fades
 * the background out and shrinks the dialog, and then deactivates it and restores its scale.
 */
using UnityEngine;

public class GoldDialogControl : MonoBehaviour
{
    public GameObject goldDialog;

    public GameObject vipText;

    public GameObject dialogBG;

    public GameObject scrollList;
    private bool startMove;
    private float delay = 0.005f;
    private float time = 0.6f;
    private Vector3 originalPos;
    private Vector3 originalScale;
    private iTween.EaseType type = iTween.EaseType.easeOutBack;

    private void Start()
    {
        // Needs CutControl.instance set, which its Awake does before any Start in the scene.
        goldDialog.transform.parent = CutControl.instance.userUI.transform;
        goldDialog.transform.localPosition = new Vector3(-2.680954f, -59.13723f, -2100f);
        goldDialog.transform.localScale = new Vector3(64.1f, 64.1f, 53.01f);

        originalPos = new Vector3(-2.680954f, -59.13723f, -2000f);
        originalScale = new Vector3(64.1f, 64.1f, 53.01f);
    }

    private void OnEnable()
    {
        // DoChange is deferred to LateUpdate rather than run here, and the flag makes it run once
        // per enable.
        startMove = true;
        if (!UserProfileManager.M_bIsVip)
        {

        }
    }

    private void LateUpdate()
    {
        if (startMove)
        {
            startMove = false;
            DoChange();
            scrollList.GetComponent<UIScrollList>().slider.Value = 0f;
            scrollList.SetActive(false);
            scrollList.SetActive(true);
        }
    }

    private void CloseDialog()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
        AnimationController.instance.DoScaleTo(goldDialog, new Vector3(0.2f, 0.2f, goldDialog.transform.localScale.z), SkillUpgrade.time, 0f, delegate
        {
            goldDialog.SetActive(false);
            // The scale is restored after the hide, so the next open starts from originalScale,
            // which DoChange also sets before scaling.
            goldDialog.transform.localScale = originalScale;
        }
        , iTween.EaseType.easeInBackBig, true);
        AnimationController.instance.ChangeAlpha(dialogBG, 0f, SkillUpgrade.time, 0f, null, iTween.EaseType.linear, true);
    }

    private void OpeniceCreamDialog()
    {
    }

    private void VipOpenDialog()
    {
        goldDialog.SetActive(true);
    }
    private void DoChange()
    {
        // Alpha is zeroed while r, g and b are kept, so ChangeAlpha always fades from 0 up to 1
        // over time (0.6 seconds).
        dialogBG.renderer.material.color = new Color(dialogBG.renderer.material.color.r, dialogBG.renderer.material.color.g, dialogBG.renderer.material.color.b, 0f);
        AnimationController.instance.ChangeAlpha(dialogBG, 1f, time, 0f, null, iTween.EaseType.linear, true);
        goldDialog.transform.localScale = originalScale;
        AnimationController.instance.DoScale(goldDialog, new Vector3(0.2f, 0.2f, goldDialog.transform.localScale.z), time, 0f, null, iTween.EaseType.easeOutBackBig, true);
    }
}
