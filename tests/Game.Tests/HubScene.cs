using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The hub (FD_ChooseLevel) as the hub tests need it: CutControl with its tabs, the header
/// (InitMainInterface, GoldWindowController, the clock icon at world (3, 3) whose hover shows the
/// TimeCountDown date window), the main camera and the prefabs Door, TipsWin and IceCreamDialog.
/// Fields the tests do not look at get a blank child named after the field.
/// </summary>
class HubScene
{
    public CutControl cut;
    public InitMainInterface header;
    public GoldWindowController goldWindow;
    public TimeCountDown clock;
    public GameObject gold;

    public HubScene(int coins, int iceCream)
    {
        EngineHost.Reset(Path.GetTempFileName());
        PlayerPrefs.SetInt("coin", coins);
        PlayerPrefs.SetInt("IceCream", iceCream);
        PlayerPrefs.SetInt("GuideStep", 8);
        PlayerPrefs.SetInt("gameLevel", 3);
        // A fresh start of the game: no guide read yet and no pending tip callback.
        typeof(GuideInstance).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        LoadResourceController._evt = null;
        typeof(LoadResourceController).GetField("_hide", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        UserFile.LoadAllResource();
        EngineHost.RegisterScene("FD_ChooseLevel", Build);
        Application.LoadLevel("FD_ChooseLevel");
        EngineHost.Frame();
        EngineHost.Frame();
    }

    void Build()
    {
        new GameObject("UserProfile").AddComponent<UserProfileManager>();
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        Child(new GameObject("AnimationController"), "Background").transform.parent.gameObject.AddComponent<AnimationController>();
        GameObject ui = new GameObject("UserUI");
        cut = Child(ui, "CutControl").AddComponent<CutControl>();
        cut.userUI = ui;
        Wire(cut);
        Child(cut.welfare, "MainWelfare");
        Tag("Preparation", cut.readyRommButton, cut.readyRoomTitle);
        Tag("Battleground", cut.battlegroundButton, cut.battlegroundTitle);
        Tag("Research", cut.researchButton, cut.researchTitle);
        Tag("Welfare", cut.welfareButton, cut.welfareTitle);

        header = Child(ui, "Header").AddComponent<InitMainInterface>();
        header.chioceMode = cut.chioceMode;
        Wire(header).vip.gameObject.AddComponent<BoxCollider>();
        header.vipAnimation.gameObject.AddComponent<Animator>();
        cut.currentCoin = header.gold_count_text;
        goldWindow = Wire(Child(ui, "GoldWindow").AddComponent<GoldWindowController>());
        GameObject dateWindow = Child(ui, "DateWindow");
        clock = Wire(dateWindow.AddComponent<TimeCountDown>());
        Child(clock.dateTime.gameObject, "Date").AddComponent<TextMesh>();
        Child(clock.countDown.gameObject, "CountDown").AddComponent<TextMesh>();
        GameObject clockIcon = Child(ui, "Clock");
        clockIcon.AddComponent<BoxCollider>();
        clockIcon.AddComponent<ShowCountDown>().dateWindow = dateWindow;
        clockIcon.transform.position = new Vector3(3, 3, 0);

        GameObject door = new GameObject("Door");
        door.AddComponent<DoorController>().door = door;
        Wire(door.GetComponent<DoorController>());
        EngineHost.RegisterPrefab("Prefabs/Door", door);

        GameObject tips = new GameObject("TipsWin", typeof(UIButton));
        TipsWinController tipsController = Child(tips, "Controller").AddComponent<TipsWinController>();
        tipsController.tipsWin = tips.GetComponent<UIButton>();
        tipsController.bgBtn = Child(tips, "Background").AddComponent<UIButton>();
        tipsController.background = tipsController.bgBtn.transform;
        foreach (string text in new[] { "MaterialTipsText", "CoinTipsText", "OverUpperLimitText", "HaveFullText", "HaveFullWithSkillText",
            "Magic2Text", "Magic3Text", "AtLeastNeedAMeiZiText", "MeiZiUnLockText", "SecondaryAttackText", "SkillAlreadyText" })
            Child(tips, text);
        EngineHost.RegisterPrefab("Prefabs/TipsWin", tips);

        GameObject iceCreamDialog = new GameObject("IceCreamDialog");
        IceCreamController iceCreamController = iceCreamDialog.AddComponent<IceCreamController>();
        iceCreamController.iceCreamDialog = iceCreamDialog;
        Wire(iceCreamController);
        EngineHost.RegisterPrefab("Prefabs/IceCreamDialog", iceCreamDialog);

        // The gold shops (J23) only need to open here.
        EngineHost.RegisterPrefab("Prefabs/GoldWindowDialog", gold = new GameObject("GoldWindowDialog"));
        EngineHost.RegisterPrefab("Prefabs/GoldWindowDialog2", new GameObject("GoldWindowDialog2"));
    }

    /// <summary>
    /// The gold shop instance LoadResourceController opened, if any.
    /// </summary>
    public static bool GoldShopOpen()
    {
        return LoadResourceController.goldWindowDialog != null && LoadResourceController.goldWindowDialog.activeSelf;
    }

    /// <summary>
    /// Each unset public GameObject, Transform or component field of mb gets a child named after
    /// the field (with a renderer, as the scene's sprites have); game scripts are wired the same way.
    /// </summary>
    static T Wire<T>(T mb) where T : MonoBehaviour
    {
        foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(mb) != null || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) continue;
            GameObject child = Child(mb.gameObject, f.Name);
            Component c = t == typeof(GameObject) || t == typeof(Transform) ? null : child.AddComponent(t);
            f.SetValue(mb, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)c);
            if (c is MonoBehaviour script && t.Assembly == typeof(CutControl).Assembly) Wire(script);
        }
        return mb;
    }

    static void Tag(string tag, params UIButton[] buttons)
    {
        foreach (UIButton b in buttons) b.tag = tag;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name, typeof(MeshRenderer));
        child.transform.parent = parent.transform;
        return child;
    }
}
