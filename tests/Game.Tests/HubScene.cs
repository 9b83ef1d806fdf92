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
        Scene.RestartGuide();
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
        Scene.Kid(new GameObject("AnimationController"), "Background").transform.parent.gameObject.AddComponent<AnimationController>();
        GameObject ui = new GameObject("UserUI");
        cut = Scene.Kid<CutControl>(ui, "CutControl");
        cut.userUI = ui;
        Scene.Wire(cut, true);
        Scene.Kid(cut.welfare, "MainWelfare");
        // The mode buttons as the battle tab holds them: in the choice layer, each with its light and the team slots.
        Transform team = Battleground.Team(cut.chioceMode);
        foreach (ModeChoice mode in new[] { cut.normalButton, cut.boosButton })
        {
            mode.transform.parent = cut.chioceMode.transform;
            Scene.Kid(mode.gameObject, "LightBG");
            mode.armyUI = team;
        }
        cut.normalButton.checktype = EnumController.BattleType.Normal;
        cut.boosButton.checktype = EnumController.BattleType.Boss;
        Tag("Preparation", cut.readyRommButton, cut.readyRoomTitle);
        Tag("Battleground", cut.battlegroundButton, cut.battlegroundTitle);
        Tag("Research", cut.researchButton, cut.researchTitle);
        Tag("Welfare", cut.welfareButton, cut.welfareTitle);

        header = Scene.Kid<InitMainInterface>(ui, "Header");
        header.chioceMode = cut.chioceMode;
        Scene.Wire(header).vip.gameObject.AddComponent<BoxCollider>();
        header.vipAnimation.gameObject.AddComponent<Animator>();
        cut.currentCoin = header.gold_count_text;
        goldWindow = Scene.Wire(Scene.Kid<GoldWindowController>(ui, "GoldWindow"));
        GameObject dateWindow = Scene.Kid(ui, "DateWindow");
        clock = Scene.Wire(dateWindow.AddComponent<TimeCountDown>());
        Scene.Kid<TextMesh>(clock.dateTime.gameObject, "Date");
        Scene.Kid<TextMesh>(clock.countDown.gameObject, "CountDown");
        GameObject clockIcon = Scene.Kid(ui, "Clock");
        clockIcon.AddComponent<BoxCollider>();
        clockIcon.AddComponent<ShowCountDown>().dateWindow = dateWindow;
        clockIcon.transform.position = new Vector3(3, 3, 0);

        GameObject door = new GameObject("Door");
        door.AddComponent<DoorController>().door = door;
        Scene.Wire(door.GetComponent<DoorController>());
        EngineHost.RegisterPrefab("Prefabs/Door", door);

        GameObject tips = new GameObject("TipsWin", typeof(UIButton));
        TipsWinController tipsController = Scene.Kid<TipsWinController>(tips, "Controller");
        tipsController.tipsWin = tips.GetComponent<UIButton>();
        tipsController.bgBtn = Scene.Kid<UIButton>(tips, "Background");
        tipsController.background = tipsController.bgBtn.transform;
        foreach (string text in new[] { "MaterialTipsText", "CoinTipsText", "OverUpperLimitText", "HaveFullText", "HaveFullWithSkillText",
            "Magic2Text", "Magic3Text", "AtLeastNeedAMeiZiText", "MeiZiUnLockText", "SecondaryAttackText", "SkillAlreadyText" })
            Scene.Kid(tips, text);
        EngineHost.RegisterPrefab("Prefabs/TipsWin", tips);

        GameObject iceCreamDialog = new GameObject("IceCreamDialog");
        IceCreamController iceCreamController = iceCreamDialog.AddComponent<IceCreamController>();
        iceCreamController.iceCreamDialog = iceCreamDialog;
        Scene.Wire(iceCreamController);
        EngineHost.RegisterPrefab("Prefabs/IceCreamDialog", iceCreamDialog);

        // The gold shops only need to open here.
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

    static void Tag(string tag, params UIButton[] buttons)
    {
        foreach (UIButton b in buttons) b.tag = tag;
    }
}
