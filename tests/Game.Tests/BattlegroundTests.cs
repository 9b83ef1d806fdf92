/*
 * Exercises the level-selection scene through its buttons. Each test resets the saved profile,
 * builds the objects a screen needs inside the Open callback, then drives the screen with presses,
 * Door calls and engine frames. It then checks the PlayerPrefs values, active flags and texts that
 * the game code leaves behind. Saved progress is written to PlayerPrefs before Open is called.
 * Every test ends by asserting that the engine host recorded no exceptions, so a component that
 * throws during a frame fails the test even when no assertion breaks.
 */
using UnityEngine;
using Xunit;
using static Battleground;

/// <summary>Choosing the mode, the world map, preparation and start, and mop-up in FD_ChooseLevel.</summary>
public class BattlegroundTests
{
    [Fact]
    public void FirstTapSelectsBossModeSecondTapOpensIt()
    {
        NewProfile();
        GameObject choice = null, bossLayer = null;
        ModeChoice boss = null;
        // Both mode buttons get identical wiring and differ only in checktype; the boss button's
        // component is kept so the taps below can be sent to it.
        Open(() =>
        {
            choice = Obj("ChoiceMode");
            GameObject normalBtn = Obj("Normal", choice), bossBtn = Obj("Boos", choice);
            // The boss layer starts hidden, so its active flag shows whether the boss mode was
            // opened.
            bossLayer = Obj("BossLayer", null, false);
            Transform team = Team(choice);
            foreach (GameObject b in new[] { normalBtn, bossBtn })
            {
                Obj("LightBG", b);
                ModeChoice c = b.AddComponent<ModeChoice>();
                c.choiceMode = choice.transform;
                c.normalMode = normalBtn.transform;
                c.boosMode = bossBtn.transform;
                c.normalLayer = Obj("NormalLayer", null, false).transform;
                c.boosLayer = bossLayer.transform;
                c.bossLevel = Obj("BossLevel", bossLayer);
                c.playerChoose = Obj("PlayerChoose", null, false);
                c.armyUI = team;
                c.checktype = b == bossBtn ? EnumController.BattleType.Boss : EnumController.BattleType.Normal;
                if (b == bossBtn) boss = c;
            }
        });

        // The first tap only selects the boss mode, so the boss layer is still hidden after Door;
        // a second tap on the already selected mode opens it and hides the choice panel.
        boss.SendMessage("OnMouseUp");
        Door();
        Assert.False(bossLayer.activeSelf);
        boss.SendMessage("OnMouseUp");
        Door();
        Assert.True(bossLayer.activeSelf);
        Assert.False(choice.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MapOpensStagesUpToTheGameLevelAndPagesWorlds()
    {
        NewProfile();
        // With gameLevel 2 the test expects stage 2001001 to be marked won, 2001002 to be playable
        // but not won, and 2001003 to be disabled.
        PlayerPrefs.SetInt("gameLevel", 2);
        // Slot 0 holds a role id, so the choose panel's Role1 icon should get a texture once the
        // init frame has run.
        PlayerPrefs.SetString("slot0_id", "1000003");
        PlayerPrefs.SetString("slot0_mark", "1");
        Map m = null;
        Open(() => m = BuildMap());
        InitPlayerChoice.OpenInitBool(); // as ModeChoice does on opening the normal mode
        EngineHost.Frame();
        Assert.NotNull(m.choose.roles.Find("Role1/Icon").renderer.material.mainTexture);

        Assert.True(m.world1.activeSelf);
        Assert.True(m.Victory(2001001));
        Assert.False(m.Victory(2001002));
        Assert.Equal(UIButton.CONTROL_STATE.NORMAL, m.Stage(2001002).controlState);
        Assert.Equal(UIButton.CONTROL_STATE.DISABLED, m.Stage(2001003).controlState);
        // Paging right and running one second lets the world switch finish; WorldCount then holds
        // 2 for the second world, and paging left brings world 1 back.
        m.cutWorld.rightButton.Press();
        EngineHost.RunFor(1f);
        Assert.True(m.world2.activeSelf);
        Assert.False(m.world1.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("WorldCount"));
        m.cutWorld.leftButton.Press();
        EngineHost.RunFor(1f);
        Assert.True(m.world1.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StartingAStageSpendsItsStaminaAndRefusesWhenShort()
    {
        NewProfile();
        // gameLevel 3 makes 2001002 playable, and 4 IceCream is below its cost of 5, so the first
        // start is refused.
        PlayerPrefs.SetInt("gameLevel", 3);
        PlayerPrefs.SetInt("IceCream", 4);
        PlayerPrefs.SetString("sp_slot0_id", "90002001"); // Fireball, as the ready room equips it for a new player
        PlayerPrefs.SetString("sp_slot0_mark", "0");
        Map m = null;
        Open(() => m = BuildMap());
        m.Stage(2001002).Press();
        Door();

        Assert.True(m.room.activeSelf);
        Assert.Equal("200", m.prep.enemyAbility.Text);
        Assert.Equal("5", m.prep.expend.Text);
        Assert.Equal("250", m.prep.playerAbility.Text); // mask and staff at level 1, Fireball at level 1
        PlayerPrefs.SetString("PlayerSkiLevel", "90002002,2"); // upgraded in research after the title start
        // Turning the room off and on makes the preparation panel read the skill level again, so
        // the player ability goes from 250 to 300.
        m.room.SetActive(false);
        m.room.SetActive(true);
        Assert.Equal("300", m.prep.playerAbility.Text);
        Assert.Equal("White Stone 1", m.prep.rewardItems.transform.Find("Item1/ItemText").GetComponent<SpriteText>().Text);
        // Refusal case: 4 IceCream is less than 5, so the IceCream dialog shows and nothing is
        // spent.
        m.start.Press();
        Assert.True(LoadResourceController.iceCreamDialog.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("IceCream"));

        // With 8 IceCream the start goes through: 8 - 5 = 3, gameID stores the stage id, and the
        // loading scene is told to go on to Mini_Game.
        PlayerPrefs.SetInt("IceCream", 8);
        m.start.Press();
        EngineHost.Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("IceCream"));
        Assert.Equal("2001002", PlayerPrefs.GetString("gameID"));
        Assert.Equal("Mini_Game", GameObject.Find("LvlManager").GetComponent<LoadingManager>().GetSceneId());
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StartIsRefusedWhileADropIsAtItsStorageCap()
    {
        NewProfile();
        PlayerPrefs.SetInt("gameLevel", 3);
        // The Material value holds an id and a count joined by a quote mark; 30001002 held at
        // upperLimitNumber is a drop already at its cap.
        PlayerPrefs.SetString("Material", "30001002'" + MaterialControl.upperLimitNumber);
        // A TipsWin prefab with an OverUpperLimitText child is registered so the refusal has a tip
        // to show.
        GameObject tips = new GameObject("TipsWin");
        new GameObject("OverUpperLimitText").transform.parent = tips.transform;
        EngineHost.RegisterPrefab("Prefabs/TipsWin", tips);
        Map m = null;
        Open(() => m = BuildMap());
        m.Stage(2001002).Press();
        Door();

        m.start.Press();
        EngineHost.Frame();
        // IceCream keeps its starting 100 and the scene stays FD_ChooseLevel, so nothing was spent
        // and no battle was loaded.
        Assert.Equal(100, PlayerPrefs.GetInt("IceCream"));
        Assert.Equal("FD_ChooseLevel", Application.loadedLevelName);
        Assert.True(GameObject.Find("OverUpperLimitText").activeInHierarchy);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MopUpTakesATryStaminaAndRisingCoinsThenPaysTheStage()
    {
        NewProfile();
        PlayerPrefs.SetInt("gameLevel", 3);
        PlayerPrefs.SetInt("IceCream", 20);
        PlayerPrefs.SetInt("coin", 1000);
        Map m = null;
        Open(() => m = BuildMap());
        m.Stage(2001001).Press();
        Door();
        // A fresh stage shows 3 mop-up tries and a first cost of 10 coins.
        Assert.Equal("3", m.prep.mopUpNotVipText.Text);
        Assert.Equal("10", m.prep.costText.Text);

        // One mop-up takes 5 IceCream (20 to 15) and 10 coins (1000 to 990), lowers the stage's
        // tries key to 2 and raises the next cost to 20.
        m.prep.costButton.Press();
        Assert.Equal(15, PlayerPrefs.GetInt("IceCream"));
        Assert.Equal(990, PlayerPrefs.GetInt("coin"));
        Assert.Equal(2, PlayerPrefs.GetInt("2001001_MopUpTimes"));
        Assert.Equal("20", m.prep.costText.Text);
        // Once the result panel shows, within 300 steps, the stage pays 100 coins: 990 + 100 =
        // 1090.
        Assert.True(EngineHost.RunUntil(() => m.result.gameObject.activeInHierarchy, 300));
        Assert.Equal(1090, PlayerPrefs.GetInt("coin"));
        Assert.Equal("100", m.result.aquiredCoin.Text);

        // A second mop-up hides the last result until its own banner ends, then pays again.
        Assert.True(EngineHost.RunUntil(() => !m.prep.mopUpAnimation.activeSelf));
        // The second mop-up costs 20 coins and pays another 100: 1090 - 20 + 100 = 1170.
        m.prep.costButton.Press();
        Assert.False(m.result.gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => m.result.gameObject.activeSelf));
        Assert.Equal(1170, PlayerPrefs.GetInt("coin"));

        // With the tries key set to 0 the press is refused: coins stay at 1170 and IceCream stays
        // at the 10 left by the second mop-up.
        PlayerPrefs.SetInt("2001001_MopUpTimes", 0);
        m.prep.costButton.Press();
        Assert.Equal(1170, PlayerPrefs.GetInt("coin"));
        Assert.Equal(10, PlayerPrefs.GetInt("IceCream"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AStageWithFewerDropsHidesTheSlotTheLastStageFilled()
    {
        NewProfile();
        PlayerPrefs.SetInt("gameLevel", 3);
        Map m = null;
        Open(() => m = BuildMap());
        // Stage 2001001's material entry is rewritten to two ';'-separated entries, so it lists
        // fewer drops than stage 2001002 fills.
        UserFile.Instance.m_hasNormalDicContent["material"]["2001001"] = "30001001'60'1'2;30001002'40'1'1";
        m.Stage(2001002).Press();
        Door();
        Assert.True(m.prep.rewardItems.transform.Find("Item3").gameObject.activeSelf);
        m.room.SetActive(false); // another tab, as CutControl leaves the room
        // The level list is shown again so the other stage's button can be pressed.
        m.selectLevel.SetActive(true);
        m.Stage(2001001).Press();
        Door();
        // Item3 must be hidden for the two-drop stage instead of keeping the third drop shown for
        // the earlier stage.
        Assert.False(m.prep.rewardItems.transform.Find("Item3").gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WorldMapKeepsTheSavedStageStates()
    {
        NewProfile();
        // World1_state has one comma-separated value per stage; the test expects the stages with 0
        // to show Victory and stage 4, with 1, not to.
        PlayerPrefs.SetString("World1_state", "0,0,0,1,2,2,2");
        GameObject world = Obj("World1");
        for (int i = 1; i <= 7; i++)
        {
            // Each stage gets a UIButton and a Victory child that starts hidden, so only the saved
            // state can turn it on.
            GameObject stage = Obj("Stage" + i, Obj("Levels", world));
            stage.AddComponent<UIButton>();
            Obj("Victory", stage, false);
        }
        world.AddComponent<LevelMapInit>();
        // OpenInitBool and one frame let LevelMapInit apply the saved states.
        LevelMapInit.OpenInitBool();
        EngineHost.Frame();
        Assert.True(world.transform.Find("Levels/Stage3/Victory").gameObject.activeSelf);
        Assert.False(world.transform.Find("Levels/Stage4/Victory").gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
