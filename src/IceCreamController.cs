/*
 * Shows a dialog for refilling the IceCream value stored in PlayerPrefs in exchange for coins. On
 * enable it picks a full-state view, where tapping the dialog or its background closes it, or a
 * purchase view with confirm and cancel buttons, then sets a flag so LateUpdate plays the opening
 * animation once. Confirm subtracts AddEnergyNeedGold from the displayed coin count and saves both
 * values, or hides the dialog and shows the short-of-coins prompt. Closing fades the background,
 * scales the dialog down, then resets the buttons, hides it and restores its scale.
 */
using UnityEngine;

public class IceCreamController : MonoBehaviour {
	
	public GameObject iceCreamDialog;
	public GameObject fullEnergy;
	public GameObject shortOfEnergy;
	public UIButton cancelButton;
	public UIButton confirmButton;
	public GameObject expenditer;
	public SpriteText lab;
	public UIButton dialogBG;
	public UIButton iceCreamDialogBtn;
	private bool startMove = false;
	private float delay = 0.005f;
	private float time = 0.6f;
	iTween.EaseType type = iTween.EaseType.easeOutBack;
	private Vector3 originalPos;
	private Vector3 originalScale;
	// Use this for initialization
	void Start () {
        lab.Text = UserProfileManager.AddEnergyNeedGold.ToString();
        confirmButton.SetValueChangedDelegate(SupplementEnergy);
        cancelButton.SetValueChangedDelegate(CloseIceCreamDialog);
        // The dialog is moved under the user UI, and this position and scale are also kept as the
        // originals that later animations return to.
        iceCreamDialog.transform.parent = CutControl.instance.userUI.transform;
        iceCreamDialog.transform.localPosition = new Vector3(0,-56.19f,-2000);
        iceCreamDialog.transform.localScale = new Vector3(1,1,53);
        originalPos = new Vector3(0,-56.19f,-2000);
        originalScale = new Vector3(1,1,53);
	}
	
	void OnEnable()
    {
        // Both tap handlers are cleared first, so the close-on-tap set in the full branch does not
        // carry over when the dialog is reopened in the purchase branch.
        iceCreamDialogBtn.SetValueChangedDelegate(null);
        dialogBG.SetValueChangedDelegate(null);
        int iceCream = PlayerPrefs.GetInt("IceCream");
        if (iceCream >= 100)
        {
            fullEnergy.SetActive(true);
            shortOfEnergy.SetActive(false);
            cancelButton.gameObject.SetActive(false);
            confirmButton.gameObject.SetActive(false);
            expenditer.SetActive(false);
            iceCreamDialogBtn.SetValueChangedDelegate(CloseIceCreamDialog);
            dialogBG.SetValueChangedDelegate(CloseIceCreamDialog);
        }
        else
        {
            cancelButton.gameObject.SetActive(true);
            confirmButton.gameObject.SetActive(true);
            expenditer.SetActive(true);
            fullEnergy.SetActive(false);
            shortOfEnergy.SetActive(true);
        }
        startMove = true;
    }

    void LateUpdate()
    {
        if (startMove)
        {
            startMove = false;
            DoChange();
        }
    }
    //打开冰淇淋的Dialog
    public void OpeniceCreamDialog(IUIObject obj)
    {
        iceCreamDialog.SetActive(true);
    }
	
	void SupplementEnergy(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
        // The balance is read from the on-screen coin text, so int.Parse throws if it is not
        // numeric; for example, 150 shown with a cost of 100 leaves 50, which is saved.
        int money = int.Parse(CutControl.instance.currentCoin.Text) - UserProfileManager.AddEnergyNeedGold;
        if (money >= 0)
        {
            CloseIceCreamDialog(null);
            PlayerPrefs.SetInt("IceCream", 100);
            PlayerPrefs.SetInt("coin", money);
        }
        else
        {
            iceCreamDialog.SetActive(false);
            LoadResourceController.ShowShortOfCoins(null);
        }
 
    }
    void CloseIceCreamDialog(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
        AnimationController.instance.DoScaleTo(iceCreamDialog, new Vector3(0.2f, 0.2f, iceCreamDialog.transform.localScale.z), SkillUpgrade.time, 0f, () =>
        {
            cancelButton.gameObject.SetActive(true);
            confirmButton.gameObject.SetActive(true);
            expenditer.SetActive(true);
            iceCreamDialog.SetActive(false);
            // Scale is restored after hiding so the next opening starts from full size.
            iceCreamDialog.transform.localScale = originalScale;
        }, iTween.EaseType.easeInBackBig, true);
        AnimationController.instance.ChangeAlpha(dialogBG.gameObject, 0f, SkillUpgrade.time, 0f, null, iTween.EaseType.linear, true);
    }
    private void DoChange()
    {
        // Alpha is zeroed before fading to 1 so each opening starts from a transparent background.
        dialogBG.renderer.material.color = new Color(dialogBG.renderer.material.color.r, dialogBG.renderer.material.color.g, dialogBG.renderer.material.color.b, 0);
        AnimationController.instance.ChangeAlpha(dialogBG.gameObject, 1f, time, 0f, null, iTween.EaseType.linear, true);

        iceCreamDialog.transform.localScale = originalScale;
        AnimationController.instance.DoScale(iceCreamDialog, new Vector3(0.2f, 0.2f, iceCreamDialog.transform.localScale.z), time, 0f, null, iTween.EaseType.easeOutBackBig, true);

    }
}
