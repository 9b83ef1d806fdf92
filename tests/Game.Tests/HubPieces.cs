using System.IO;
using UnityEngine;

/// <summary>
/// What the hub scene (FD_ChooseLevel) holds for the research and assist screens: the profile and
/// tables, AnimationController, CutControl's masks (its Start not run), "Audio",
/// "ForrestConfiguration", "LanguageManager", and the TipsWin / ShowMessage prefabs with their
/// text children.
/// </summary>
static class HubPieces
{
    public static void Hub(string prefsFile = null)
    {
        EngineHost.Reset(prefsFile ?? Path.GetTempFileName());
        new GameObject("UserProfile").AddComponent<UserProfileManager>();
        UserFile.LoadAllResource();
        new GameObject("AnimationController").AddComponent<AnimationController>();
        CutControl cut = new GameObject("CutControl").AddComponent<CutControl>();
        cut.enabled = false;
        cut.globalMask = new GameObject("globalMask");
        cut.globalMask2 = new GameObject("globalMask2");
        new GameObject("Audio").AddComponent<MusicPlayer>();
        new GameObject("ForrestConfiguration").AddComponent<FD_ForrestConfiguration>();
        new GameObject("LanguageManager").AddComponent<LanguageManager>();
        Scene.Prefab("Prefabs/TipsWin", "CoinTipsText", "MeiZiUnLockText", "SkillAlreadyText", "SecondaryAttackText", "Magic2Text", "Magic3Text");
        Scene.Prefab("Prefabs/ShowMessage", "UpGradeSuccess", "BuySuccess");
    }

    /// <summary>
    /// The tip's close button: TipsWinController hides the window, then runs the pending callback.
    /// </summary>
    public static void CloseTips()
    {
        GameObject.Find("TipsWin(Clone)").SetActive(false);
        LoadResourceController.CallBack();
    }

    public static bool Shown(string tipsText)
    {
        GameObject text = GameObject.Find(tipsText);
        return text != null && text.activeSelf;
    }
}
