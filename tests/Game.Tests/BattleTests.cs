using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void HeroineKillingEveryEnemyWinsTheLevel()
    {
        BattleScene scene = new BattleScene(50, 40, 5);
        Assert.True(scene.Begin());
        // The warrior button is ready once the HUD's miner has made her price in water.
        Assert.True(EngineHost.RunUntil(() => !scene.warriorButton.Disabled, 300));
        scene.warriorButton.GetComponent<UIButton>().Press();

        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.LEVEL_COMPLETE), 600));
        Assert.All(scene.winObjects, o => Assert.True(o.activeSelf));
        Assert.All(scene.loseObjects, o => Assert.False(o.activeSelf));
        Assert.Equal(1000, scene.jerryBase.currentLife);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EnemyWearingDownJerryBaseLosesTheLevel()
    {
        BattleScene scene = new BattleScene(50, 40, 100);
        Assert.True(scene.Begin());

        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.GAME_OVER), 600));
        Assert.Equal(0, scene.jerryBase.currentLife);
        Assert.All(scene.loseObjects, o => Assert.True(o.activeSelf));
        Assert.All(scene.winObjects, o => Assert.False(o.activeSelf));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// An upgraded player: Lotus saved at blood 555 / attack 77, the mask at level 5 (blood
    /// 100 + 4 x 10), the staff at level 4 (attack 20 + 3 x 5), the panda (JerryBase) at level 3
    /// (1000 + 2 x 100) and the Little Tree at level 2 (150 water).
    /// </summary>
    [Fact]
    public void TheFightUsesTheSavedFigures()
    {
        BattleScene scene = new BattleScene(50, 400, 5);
        GetMeiziData.instance.m_hasMeiZiDateTabel["1000003"] = "3'0'555'77";
        PlayerPrefs.SetInt("maskLevel", 5);
        PlayerPrefs.SetInt("staffLevel", 4);
        PlayerPrefs.SetInt("Forrest1_lvl", 3);
        PlayerPrefs.SetInt("Forrest5_lvl", 2);
        InGameUIDemo demo = scene.finish.m_InGameUIDemo.GetComponent<InGameUIDemo>();
        demo.waterPerSecond = 50;
        Assert.True(scene.Begin());
        Assert.Equal(1200, scene.jerryBase.currentLife);
        Assert.Equal(140, scene.hero.currentLife);
        Assert.Equal(35, scene.hero.m_Damage);
        Assert.True(EngineHost.RunUntil(() => demo.water == 150, 150));
        EngineHost.Frame();
        Assert.Equal(150, demo.water);

        scene.warriorButton.GetComponent<UIButton>().Press();
        EngineHost.Frame();
        StarStrike_ArmyUnit heroine = GameObject.Find("Heroine(Clone)").GetComponent<StarStrike_ArmyUnit>();
        Assert.Equal(555, heroine.currentLife);
        Assert.Equal(77, heroine.m_Damage);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// The round-start banner turned off and on again runs once more: "fight" shows, gives way to
    /// "start", and that fades away.
    /// </summary>
    [Fact]
    public void TheStartBannerRunsAgainWhenReEnabled()
    {
        BattleScene scene = new BattleScene(50, 40, 5);
        Assert.True(scene.Begin());
        EngineHost.RunFor(1);
        StartFightController banner = scene.finish.m_InGameUIDemo.GetComponentInChildren<StartFightController>();
        banner.enabled = false;
        banner.enabled = true;
        Assert.True(banner.fight.activeSelf);
        Assert.True(EngineHost.RunUntil(() => banner.start.activeSelf, 150));
        Assert.True(EngineHost.RunUntil(() => !banner.start.activeSelf, 150));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// A rocket glove turned to face +x flies along x and is gone once it passes x 20.
    /// </summary>
    [Fact]
    public void ARocketGloveFliesTheWayItFacesAndIsGoneAtTheEdge()
    {
        EngineHost.Reset(System.IO.Path.GetTempFileName());
        GameObject rocket = new GameObject("Rocket");
        rocket.transform.rotation = Quaternion.Euler(0, 90, 0);
        rocket.AddComponent<StarStrike_RocketGlove>().velocity = 30;
        Assert.True(EngineHost.RunUntil(() => rocket == null, 60));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// A returning player (guide step 8, past the tutorial): in a new run the Hero walks while a
    /// move button is held and stands when it is let go.
    /// </summary>
    [Fact]
    public void AHeldMoveButtonWalksTheHero()
    {
        BattleScene scene = new BattleScene(50, 40, 5);
        Scene.RestartGuide();
        PlayerPrefs.SetInt("GuideStep", 8);
        HUDManager._CanMove = false; // as a new run of the game has it
        HUDManager hud = new GameObject("HUDManager").AddComponent<HUDManager>();
        hud.backButton = new GameObject("Back").AddComponent<UIButton>();
        hud.forwardButton = new GameObject("Forward").AddComponent<UIButton>();
        hud.hero = scene.hero;
        Assert.True(scene.Begin());
        hud.forwardButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
        EngineHost.RunFor(1);
        Assert.True(scene.hero._HeroMoving);
        Assert.Equal(-20, scene.hero.transform.position.x, 3);
        hud.forwardButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        hud.backButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
        EngineHost.RunFor(0.4f);
        Assert.Equal(-22, scene.hero.transform.position.x, 3);

        hud.backButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        EngineHost.RunFor(1);
        Assert.False(scene.hero._HeroMoving);
        Assert.Equal(-22, scene.hero.transform.position.x, 3);
        Assert.Empty(EngineHost.Exceptions);
    }
}
