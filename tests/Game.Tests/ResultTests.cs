/*
 * Plays a stage to a win or a loss in the test host and follows the result screens back to the
 * hub. Battle builds the battle with a chosen enemy damage, attaches the result scripts to its win
 * and lose objects, and registers the Loading scene. Hub is the builder for FD_ChooseLevel in the
 * loss test; it makes the objects that returning from a battle refreshes, and the LoseTips prefab.
 * Each test waits for the game state with RunUntil, then checks the saved profile keys.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
    /// <summary>
    /// A battle whose result objects carry their scripts (each field a blank child, as the scene
    /// would wire them), with the profile tables loaded and the Loading scene to leave by.
    /// </summary>
    static BattleScene Battle(int enemyDamage)
    {
        // Enemy damage 5 lets the win test finish the stage, while 100 makes the loss test end in
        // GAME_OVER.
        BattleScene scene = new BattleScene(50, 40, enemyDamage);
        MaterialControl.instance.ReadData();
        new GameObject("LvlManager").AddComponent<LoadingManager>();
        // Leaving the battle goes through "Loading", so that scene must build a LoadingScene that
        // has its Black object.
        EngineHost.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingScene>().Black = new GameObject("Black"));
        Scene.Wire(scene.winObjects[0].AddComponent<WinBattleControl>());
        // The win objects are indexes 0 and 1, and the lose objects 0 to 2, on the battle scene.
        SuccessController success = scene.winObjects[1].AddComponent<SuccessController>();
        Scene.Wire(success);
        success.pandaIcon = new Texture[2];
        // Four Goods rows under the success screen's materials, each a button with an icon
        // background, a Num text and a Text text.
        for (int i = 0; i < 4; i++)
        {
            GameObject goods = Scene.Kid(success.materials.gameObject, "Goods" + i);
            goods.AddComponent<UIButton>();
            Scene.Kid(goods, "Icon Background");
            Scene.Kid<SpriteText>(goods, "Num");
            Scene.Kid<SpriteText>(goods, "Text");
        }
        Scene.Wire(scene.loseObjects[0].AddComponent<CombatFailure>());
        scene.loseObjects[1].AddComponent<CombatFailureRock>();
        scene.loseObjects[2].AddComponent<LoseController>();
        return scene;
    }

    /// <summary>
    /// The hub (FD_ChooseLevel) as far as coming back from a battle needs it: the Normal mode
    /// button's ModeChoice, the team panel it refreshes (one page template for all heroines, five
    /// team slots), the tab bar of CutControl (its Start, the door and tabs, left out) and the
    /// LoseTips prefab.
    /// </summary>
    static void Hub()
    {
        CutControl cut = new GameObject("CutControl").AddComponent<CutControl>();
        cut.enabled = false;
        Scene.Wire(cut);
        GameObject tips = new GameObject("LoseTips");
        Scene.Wire(tips.AddComponent<LoseTipsController>());
        // Registered so the hub can instantiate it after a loss, and the loss test checks that the
        // tips end up shown.
        EngineHost.RegisterPrefab("Prefabs/LoseTips", tips);

        GameObject normal = Scene.Kid(new GameObject("ChoiceMode"), "Normal");
        ModeChoice choice = normal.AddComponent<ModeChoice>();
        Scene.Wire(choice);
        // The Normal mode button, so the hub treats the return as a normal battle.
        choice.checktype = EnumController.BattleType.Normal;
        Scene.Kid(choice.boosMode.gameObject, "LightBG");
        Scene.Kid(choice.normalMode.gameObject, "LightBG");
        ArmySelectControl team = choice.armyUI.gameObject.AddComponent<ArmySelectControl>();
        // The team panel is disabled, so only its refresh runs, and its template gets the button,
        // text and plain nodes it looks up by path.
        team.enabled = false;
        Scene.Wire(team);
        foreach (string p in new[] { "Image/ArmyImage", "Image/ArmyImageShade", "Image/CVName", "Desc/name", "Desc/button", "Desc/button/GameObject", "Desc/ArmyFrame", "Desc/jieji" })
            Scene.Kid(team.m_objArmySelectedButton, p).AddComponent<UIButton>();
        foreach (string p in new[] { "Desc/name", "Desc/name/current", "Desc/name/max", "Desc/skill/skillname", "Desc/attack/num", "Desc/heal/num", "Desc/Level" })
            Scene.Kid(team.m_objArmySelectedButton, p).AddComponent<SpriteText>();
        Scene.Kid(team.m_objArmySelectedButton, "Desc/name/jieshao").AddComponent<TextMesh>();
        Scene.Kid(team.m_objArmySelectedButton, "Desc/skill/jieshao").AddComponent<TextMesh>();
        Scene.Kid(team.m_objArmySelectedButton, "Desc/Line2");
        // The no-show template is the same object as the selected one, so one page template serves
        // every heroine.
        team.m_objArmyNoShow = team.m_objArmySelectedButton;
        team.m_ObjSelectArmyArrPrefab = new GameObject[5];
        team.m_HideX = new UIButton[5];
        for (int i = 0; i < 5; i++)
        {
            team.m_ObjSelectArmyArrPrefab[i] = new GameObject("Slot" + i);
            Scene.Kid(team.m_ObjSelectArmyArrPrefab[i], "back/icon");
            team.m_HideX[i] = Scene.Kid<UIButton>(team.m_ObjSelectArmyArrPrefab[i], "X");
        }
        // The four arrays share one array of nine null entries.
        team.ArmyTexture = team.ArmySelectTexture = team.ArmyName = team.StepTexture = new Texture2D[9];
        team.TeamTexture = new Texture2D[4];
        team.FrameTexture = new Texture2D[2];
    }

    [Fact]
    public void WinningTheFirstStagePaysItsRewardsUnlocksTheNextAndGoesToTheHub()
    {
        BattleScene scene = Battle(5);
        Assert.True(scene.Begin());
        // The attack can only be pressed once the warrior button is enabled, within 300 frames.
        Assert.True(EngineHost.RunUntil(() => !scene.warriorButton.Disabled, 300));
        scene.warriorButton.GetComponent<UIButton>().Press();
        // Seeded after the press and before the stage ends, so the drop rolls are the same on
        // every run.
        Random.InitState(3); // the stage's drop rolls: material 30001001 x2 and 30001003 x1
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.LEVEL_COMPLETE), 600));

        // The material string lists 30001002 even with a count of 0.
        Assert.Equal(100, PlayerPrefs.GetInt("coin"));
        Assert.Contains("30001001'2;30001002'0;30001003'1", PlayerPrefs.GetString("Material"));
        Assert.Equal(2, PlayerPrefs.GetInt("gameLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("BattleType"));
        // The first tap at the origin must not leave the result screen. After 3 seconds a second
        // tap starts the way to the hub.
        EngineHost.Click(Vector3.zero);
        Assert.NotEqual("Loading", Application.loadedLevelName);
        EngineHost.RunFor(3f);
        EngineHost.Click(Vector3.zero);
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "FD_ChooseLevel", 300));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LosingRecordsTheLossAndGoesBackToTheHub()
    {
        BattleScene scene = Battle(100);
        PlayerPrefs.SetInt("gameLevel", 10);
        EngineHost.RegisterScene("FD_ChooseLevel", Hub);
        Assert.True(scene.Begin());
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.GAME_OVER), 600));
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "FD_ChooseLevel", 300));
        // The loss counts 1 on arrival at the hub, and it is back to 0 once the lose tips have
        // shown 1.5 seconds later.
        Assert.Equal(1, UserProfileManager.GetLose());
        Assert.Equal(2, PlayerPrefs.GetInt("BattleType"));

        EngineHost.RunFor(1.5f);
        Assert.True(LoadResourceController.loseTips.activeSelf);
        Assert.Equal(0, UserProfileManager.GetLose());
        Assert.Empty(EngineHost.Exceptions);
    }
}
