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

        // Hawthorn unlocks at level 4: her card has no add button.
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
}
