using System.IO;
using System.Reflection;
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
        Prefab("Prefabs/TipsWin", "CoinTipsText", "MeiZiUnLockText", "SkillAlreadyText", "SecondaryAttackText", "Magic2Text", "Magic3Text");
        Prefab("Prefabs/ShowMessage", "UpGradeSuccess", "BuySuccess");
    }

    static void Prefab(string path, params string[] texts)
    {
        GameObject root = new GameObject(Path.GetFileName(path));
        foreach (string text in texts)
            Scene.Kid<Transform>(root, text).gameObject.SetActive(false);
        EngineHost.RegisterPrefab(path, root);
    }

    /// <summary>
    /// Every unset public component or GameObject field of script
    /// gets a child named after it, as the scene's own objects would.
    /// </summary>
    public static T Wire<T>(T script) where T : MonoBehaviour
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (f.GetValue(script) != null) continue;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, Scene.Kid<MeshRenderer>(script.gameObject, f.Name).gameObject);
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                Transform kid = Scene.Kid<Transform>(script.gameObject, f.Name);
                f.SetValue(script, kid.GetComponent(f.FieldType) ?? kid.gameObject.AddComponent(f.FieldType));
            }
        }
        return script;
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
