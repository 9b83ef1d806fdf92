using UnityEngine;
using Xunit;
using static ReadyRoomScene;

public class TeamTests
{
    [Fact]
    public void AddTwoHeroinesRemoveOneAndTheSavedTeamHoldsTheOther()
    {
        Hub(3); // Grape, Lotus and Honey are unlocked; Honey joins by herself at her unlock level
        ArmySelectControl army = TeamScreen();
        Transform pages = army.m_objRoot.transform;
        Assert.Equal("1000008;;;;;", Team());

        Tap(pages.Find("armyprefab0/Desc/button")); // Grape, the first card
        Tap(army.RightButton);
        EngineHost.RunFor(1.5f);
        Tap(pages.Find("armyprefab1/Desc/button")); // Lotus
        Assert.Equal("1000008;1000009;1000003;;;", Team());

        Tap(army.m_HideX[1]); // Grape leaves
        EngineHost.RunFor(1f);
        Assert.Equal("1000008;;1000003;;;", Team());

        // Hawthorn unlocks at level 4: tapping her locked card adds no one.
        Tap(army.RightButton);
        EngineHost.RunFor(1.5f);
        Tap(army.RightButton);
        EngineHost.RunFor(1.5f);
        Assert.True(pages.Find("NoShowarmyprefab3").gameObject.activeSelf);
        Tap(pages.Find("NoShowarmyprefab3/Desc/button"));
        Assert.Empty(EngineHost.Exceptions);

        EngineHost.Reset(prefs); // the team survives a restart
        Assert.Equal("1000008;;1000003;;;", Team());
    }

    /// <summary>
    /// The team list slides up from 200 below each time its panel opens, and comes to rest where
    /// the scene put it, not where the panel sits.
    /// </summary>
    [Fact]
    public void TheTeamListSlidesBackToItsOwnPlace()
    {
        Hub(3);
        GameObject panel = new GameObject("TeamPanel");
        panel.transform.localPosition = new Vector3(50, 0, 0);
        ArmyController slide = panel.AddComponent<ArmyController>();
        slide.army = Scene.Kid(panel, "List").transform;
        slide.army.localPosition = new Vector3(0, 100, 0);
        for (int i = 0; i < 2; i++)
        {
            panel.SetActive(false);
            panel.SetActive(true);
            EngineHost.RunFor(1);
            Assert.Equal(new Vector3(0, 100, 0), slide.army.localPosition);
        }
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFullTeamTakesNoOneMore()
    {
        Hub(10); // everyone is unlocked and no one joins by herself
        SaveTeam("1000003", "1", "1000008", "2", "1000006", "3", "1000005", "4", "1000010", "5");
        Scene.Prefab("Prefabs/TipsWin", "HaveFullText");
        ArmySelectControl army = TeamScreen();
        Tap(army.m_objRoot.transform.Find("armyprefab0/Desc/button")); // Grape
        Assert.Equal("1000003;1000008;1000006;1000005;1000010;", Team());
        Assert.NotNull(GameObject.Find("HaveFullText"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheLastHeroineCannotLeave()
    {
        Hub(10);
        SaveTeam("1000009", "0");
        Scene.Prefab("Prefabs/TipsWin", "AtLeastNeedAMeiZiText");
        ArmySelectControl army = TeamScreen();
        Tap(army.m_HideX[0]);
        Assert.Equal("1000009;;;;;", Team());
        Assert.NotNull(GameObject.Find("AtLeastNeedAMeiZiText"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AHeroineWhoJoinsByHerselfShowsHerIconAndIsNotAddedTwice()
    {
        Hub(7); // Cilantro joins by herself at her unlock level
        ArmySelectControl army = TeamScreen();
        Assert.Equal("1000004;;;;;", Team());
        Assert.Same(army.ArmyTexture[6], army.m_ObjSelectArmyArrPrefab[0].transform.Find("back/icon").renderer.material.mainTexture);

        Hub(7); // she is in the team already: the next start adds her no more, and Grape joins with her animation
        SaveTeam("1000004", "6");
        army = TeamScreen();
        Tap(army.m_objRoot.transform.Find("armyprefab0/Desc/button"));
        Assert.Equal("1000004;1000009;;;;", Team());
        Assert.Same(army.shaderType, army.m_ObjSelectArmyArrPrefab[1].transform.Find("back/icon").renderer.material.shader);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AHeroineUnlockedSinceTheLastBuildGetsHerOwnPage()
    {
        Hub(3);
        ArmySelectControl army = TeamScreen();
        Assert.False(ArmySelectControl.Lock[3]); // Hawthorn comes at level 4
        PlayerPrefs.SetInt("gameLevel", 4);
        PlayerPrefs.SetInt("BattleType", 0); // back from a won stage
        army.ShowPreviousArmySelection();
        Assert.True(ArmySelectControl.Lock[3]);
        Assert.NotNull(army.m_objRoot.transform.Find("armyprefab3"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
