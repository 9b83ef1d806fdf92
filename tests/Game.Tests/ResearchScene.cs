using System.IO;
using UnityEngine;

/// <summary>
/// The hub pieces the research and welfare screens use, built as the FD_ChooseLevel scene and its
/// prefabs would be: the profile and tables, AnimationController, CutControl (its Start not run),
/// the door, and the ShowMessage / TipsWin prefabs.
/// </summary>
static class ResearchScene
{
    public static GameObject Hub()
    {
        EngineHost.Reset(Path.GetTempFileName());
        new GameObject("UserProfile").AddComponent<UserProfileManager>();
        UserFile.LoadAllResource();
        GetMeiziData.Reset();
        MaterialControl.Reset();
        new GameObject("AnimationController").AddComponent<AnimationController>();
        GameObject root = new GameObject("Hub");
        CutControl cut = root.AddComponent<CutControl>();
        cut.enabled = false;
        Scene.Wire(cut);

        GameObject door = Scene.Kid(root, "Door");
        door.SetActive(false);
        Scene.Wire(door.AddComponent<DoorController>());
        door.SetActive(true);

        GameObject message = new GameObject("ShowMessage");
        foreach (string name in new[] { "UpGradeSuccess", "AdvancedSuccess", "BuySuccess" })
        {
            GameObject banner = Scene.Kid(message, name);
            banner.SetActive(false);
            UpgradeSuccess success = Scene.Wire(banner.AddComponent<UpgradeSuccess>());
            success.upgradeTexture = success.advancedTexture = success.buyTexture = new Texture[7];
        }
        EngineHost.RegisterPrefab("Prefabs/ShowMessage", message);
        GameObject tips = new GameObject("TipsWin");
        foreach (string name in new[] { "Background", "MaterialTipsText", "CoinTipsText", "OverUpperLimitText" })
            Scene.Kid(tips, name);
        EngineHost.RegisterPrefab("Prefabs/TipsWin", tips);
        return root;
    }

    /// <summary>The tip the last TipsWin shows, or null.</summary>
    public static string Tip()
    {
        GameObject win = GameObject.Find("TipsWin(Clone)");
        if (win == null) return null;
        foreach (Transform t in win.transform)
            if (t.gameObject.activeSelf && t.name != "Background") return t.name;
        return null;
    }
}
