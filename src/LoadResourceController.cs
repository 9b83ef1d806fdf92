/*
 * Static helpers that show the game's popups. Each prefab is loaded from Resources on first use,
 * instantiated and cached in a static field, and later calls reuse that instance. The tips window
 * shows one text child at a time: ResetState hides the others before the chosen child is turned
 * on. Success messages use a second window. Either kind may store a callback in _evt, which
 * CallBack runs once before hiding the text remembered in currentObj. Because all state is static,
 * every caller shares one pending callback and one current text.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadResourceController : MonoBehaviour
{
    public delegate void BtnClickEvent(IUIObject obj);

    static GameObject tipsWin;
    /// <summary>
    /// Unity's null check also treats a destroyed window as null, so the prefab is instantiated
    /// again if the cached instance was destroyed.
    /// </summary>
    static GameObject TipsWin
    {
        get
        {
            if (tipsWin == null)
            {
                GameObject resource = Resources.Load<GameObject>("Prefabs/TipsWin");
                tipsWin = Instantiate(resource) as GameObject;
            }
            return tipsWin;
        }
    }

    /// <summary>
    /// Last text child turned on by any Show method, in either window; CallBack hides it.
    /// </summary>
    static GameObject currentObj;

    /// <summary>
    /// Shows the materials text without touching _evt, so a callback stored earlier stays pending
    /// for the next CallBack.
    /// </summary>
    public static void ShowShortOfMaterials()
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            // ResetState must run before the chosen child is shown, because it turns every text
            // child off and so leaves only this one visible.
            ResetState();
            TipsWin.SetActive(true);
            // FindChild looks only among direct children by name; if none matches it returns null,
            // and reading gameObject then throws.
            currentObj = TipsWin.transform.FindChild("MaterialTipsText").gameObject;
            currentObj.SetActive(true);
        }
    }

    public static void ShowShortOfCoins(BtnClickEvent evt = null)
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("CoinTipsText").gameObject;
            currentObj.SetActive(true);
            // The given evt becomes the pending callback; with no evt, a default handler does. It
            // raises the global mask and opens the gold window through a coroutine.
            if (evt == null)
            {
                _evt = (IUIObject p) =>
                {
                    CutControl.instance.globalMask.SetActive(true);
                    CutControl.instance.StartCoroutine(ShowGoldWindow());
                };
            }
            else
            {
                _evt = evt;
            }
        }
    }

    /// <summary>
    /// The default coins handler raises the global mask and starts this coroutine. After 0.05
    /// seconds the coroutine opens the gold window according to the VIP flag and lowers the mask
    /// again.
    /// </summary>
    public static System.Collections.IEnumerator ShowGoldWindow()
    {
        yield return new WaitForSeconds(0.05f);
        if (UserProfileManager.M_bIsVip)
        {
            ShowGoldWindowDialogForVIP();
        }
        else
        {
            ShowGoldWindowDialog();
        }
        CutControl.instance.globalMask.SetActive(false);
    }

    public static void ShowOverUpperLimitText()
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("OverUpperLimitText").gameObject;
            currentObj.SetActive(true);
        }
    }

    public static void ShowHaveFullText()
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("HaveFullText").gameObject;
            currentObj.SetActive(true);
        }
    }

    public static void ShowHaveFullWithSkillText()
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("HaveFullWithSkillText").gameObject;
            currentObj.SetActive(true);
        }
    }

    public static void ShowMagic2Text()
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("Magic2Text").gameObject;
            currentObj.SetActive(true);
        }
    }

    public static void ShowMagic3Text()
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("Magic3Text").gameObject;
            currentObj.SetActive(true);
        }
    }

    public static void ShowAtLeastNeedAMeiZiText()
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("AtLeastNeedAMeiZiText").gameObject;
            currentObj.SetActive(true);
        }
    }

    /// <summary>
    /// The callback is replaced only when evt is given; with no evt, whatever callback is pending
    /// stays. ShowSecondaryAttackText and ShowSkillAlreadyText follow the same rule.
    /// </summary>
    public static void ShowMeiZiUnLockText(BtnClickEvent evt=null)
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("MeiZiUnLockText").gameObject;
            currentObj.SetActive(true);
            if (evt != null)
            {
                _evt = evt;
            }
        }
    }

    public static void ShowSecondaryAttackText(BtnClickEvent evt = null)
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("SecondaryAttackText").gameObject;
            currentObj.SetActive(true);
            if (evt != null)
            {
                _evt = evt;
            }
        }
    }

    public static void ShowSkillAlreadyText(BtnClickEvent evt = null)
    {
        if (TipsWin != null)
        {
            AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
            ResetState();
            TipsWin.SetActive(true);
            currentObj = TipsWin.transform.FindChild("SkillAlreadyText").gameObject;
            currentObj.SetActive(true);
            if (evt != null)
            {
                _evt = evt;
            }
        }
    }

    /// <summary>
    /// Pending button callback and its argument. Tip methods set only _evt, so _param keeps its
    /// last value until CallBack clears both.
    /// </summary>
    public static BtnClickEvent _evt;
    public static IUIObject _param;

    static GameObject message;

    static GameObject Message
    {
        get
        {
            if (message == null)
            {
                GameObject resource = Resources.Load<GameObject>("Prefabs/ShowMessage");
                message = Instantiate(resource) as GameObject;
            }
            return message;
        }
    }

    /// <summary>
    /// Whether CallBack hides currentObj. Only the message methods set it, and only when they
    /// receive a callback; otherwise it keeps its last value, which starts as true.
    /// </summary>
    private static bool _hide = true;

    /// <summary>
    /// Plays the level-up sound even if the window can't be made, then shows the UpGradeSuccess
    /// child. No reset runs first, so message children shown earlier stay as they are. The
    /// callback, its argument and the hide flag are stored together, and only when evt is given.
    /// </summary>
    public static void ShowUpGradeSuccessMessage(BtnClickEvent evt = null, IUIObject param = null, bool hide = true)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_lev_1") as AudioClip);
        if (Message != null)
        {
            Message.SetActive(true);
            currentObj = Message.transform.FindChild("UpGradeSuccess").gameObject;
            currentObj.SetActive(true);
            if (evt != null)
            {
                _evt = evt;
                _param = param;
                _hide = hide;
            }
        }
    }

    /// <summary>
    /// Same flow as ShowUpGradeSuccessMessage, using the AdvancedSuccess child.
    /// </summary>
    public static void ShowAdvancedSuccessMessage(BtnClickEvent evt = null, IUIObject param = null, bool hide = true)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_lev_1") as AudioClip);
        if (Message != null)
        {
            Message.SetActive(true);
            currentObj = Message.transform.FindChild("AdvancedSuccess").gameObject;
            currentObj.SetActive(true);
            if (evt != null)
            {
                _evt = evt;
                _param = param;
                _hide = hide;
            }
        }
    }

    /// <summary>
    /// Same flow as ShowUpGradeSuccessMessage, using the BuySuccess child.
    /// </summary>
    public static void ShowBuySuccessMessage(BtnClickEvent evt = null, IUIObject param = null, bool hide = true)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_lev_1") as AudioClip);
        if (Message != null)
        {
            Message.SetActive(true);
            currentObj = Message.transform.FindChild("BuySuccess").gameObject;
            currentObj.SetActive(true);
            if (evt != null)
            {
                _evt = evt;
                _param = param;
                _hide = hide;
            }
        }
    }

    /// <summary>
    /// Clears the pending callback and its argument and then runs it once, so a repeated CallBack
    /// does not run it again and a callback the callback itself stores stays pending. After that,
    /// the shown text is hidden unless the last message set hide to false.
    /// </summary>
    public static void CallBack()
    {
        if (_evt != null)
        {
            BtnClickEvent evt = _evt;
            IUIObject param = _param;
            _evt = null;
            _param = null;
            evt(param);
        }
        if (currentObj != null && _hide)
        {
            currentObj.SetActive(false);
            Debug.Log(currentObj);
        }
    }

    public static GameObject door;
    /// <summary>
    /// Creates the door once and leaves it in its prefab's active state; later calls do nothing
    /// while the instance exists.
    /// </summary>
    public static void ShowDoor()
    {
        if (door == null)
        {
            GameObject resource = Resources.Load<GameObject>("Prefabs/Door");
            door = Instantiate(resource) as GameObject;
        }
    }

    /// <summary>
    /// Two gold dialogs kept side by side; the show methods leave exactly one of them active.
    /// </summary>
    public static GameObject goldWindowDialog;
    static GameObject goldWindowDialogVip;

    /// <summary>
    /// Makes both dialogs on the first call. It then turns on the regular one for non-VIP users and
    /// the second one for VIP users, turning the other off. ShowGoldWindowDialogForVIP performs the
    /// same steps.
    /// </summary>
    public static void ShowGoldWindowDialog()
    {
        if (goldWindowDialog == null)
        {
            GameObject resource = Resources.Load<GameObject>("Prefabs/GoldWindowDialog");
            goldWindowDialog = Instantiate(resource) as GameObject;
        }
        if (goldWindowDialogVip == null)
        {
            GameObject resource = Resources.Load<GameObject>("Prefabs/GoldWindowDialog2");
            goldWindowDialogVip = Instantiate(resource) as GameObject;
        }

        if (!UserProfileManager.M_bIsVip)
        {
            goldWindowDialog.SetActive(true);
            goldWindowDialogVip.SetActive(false);
        }
        else if (UserProfileManager.M_bIsVip)
        {
            goldWindowDialog.SetActive(false);
            goldWindowDialogVip.SetActive(true);
        }
    }
    public static void ShowGoldWindowDialogForVIP()
    {
        if (goldWindowDialog == null)
        {
            GameObject resource = Resources.Load<GameObject>("Prefabs/GoldWindowDialog");
            goldWindowDialog = Instantiate(resource) as GameObject;
        }
        if (goldWindowDialogVip == null)
        {
            GameObject resource = Resources.Load<GameObject>("Prefabs/GoldWindowDialog2");
            goldWindowDialogVip = Instantiate(resource) as GameObject;
        }

        if (!UserProfileManager.M_bIsVip)
        {
            goldWindowDialog.SetActive(true);
            goldWindowDialogVip.SetActive(false);
        }
        else if (UserProfileManager.M_bIsVip)
        {
            goldWindowDialog.SetActive(false);
            goldWindowDialogVip.SetActive(true);
        }
    }

    public static GameObject iceCreamDialog;
    /// <summary>
    /// Plays the popup sound, creates the dialog on first use and re-activates the cached one on
    /// later calls.
    /// </summary>
    public static void ShowIceCreamDialog()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
        if (iceCreamDialog == null)
        {
            GameObject resource = Resources.Load<GameObject>("Prefabs/IceCreamDialog");
            iceCreamDialog = Instantiate(resource) as GameObject;
        }
        iceCreamDialog.SetActive(true);
    }

    public static GameObject loseTips;
    /// <summary>
    /// Same pattern as ShowIceCreamDialog, for the lose tips.
    /// </summary>
    public static void ShowLoseTips()
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
        if (loseTips == null)
        {
            GameObject resource = Resources.Load<GameObject>("Prefabs/LoseTips");
            loseTips = Instantiate(resource) as GameObject;
        }
        loseTips.SetActive(true);
    }

    /// <summary>
    /// Turns off every child of the tips window except Background and Controller, which are turned
    /// on. For example, with Background, Controller and CoinTipsText visible, only the first two
    /// stay on, and the caller then enables the text it wants. Reading TipsWin here also creates
    /// the window if needed.
    /// </summary>
    public static void ResetState()
    {
        if (TipsWin != null)
        {
            GameObject child;
            for (int i = 0; i < TipsWin.transform.childCount; i++)
            {
                child = TipsWin.transform.GetChild(i).gameObject;
                if (child.name != "Background" && child.name != "Controller")
                {
                    child.SetActive(false);
                }
                else
                {
                    child.SetActive(true);
                }
            }
        }
    }
}
