/*
 * Fills a profile with progress, sends "Reset" by message name to a ResetControl, and checks that
 * the progress keys are gone and Forrest1_lvl is 1. The host is then reset onto the same
 * preferences file, so the title start, material count and heroine grade are read only from what
 * Reset saved.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// ResetControl.Reset, reached by its message name, leaves a new player's
/// profile that the next run's title start takes into the first battle.
/// </summary>
public class ResetTests
{
    [Fact]
    public void ResetLeavesANewPlayerForTheNextRun()
    {
        string prefs = Path.GetTempFileName();
        HubPieces.Hub(prefs);
        foreach (string key in new[] { "gameLevel", "coin", "Forrest2_lvl", "MeiZiUnlockTips1000006", "Army1000006" })
            PlayerPrefs.SetInt(key, 8);
        PlayerPrefs.SetString("PlayerSkiLevel", "90002002,2");
        MaterialControl.instance.AddData(30001001, 5);
        MaterialControl.instance.SaveData();
        GetMeiziData.instance.m_hasMeiZiDateTabel["1000006"] = "5'0'100'10";
        GetMeiziData.instance.SaveData();
        new GameObject("ResetControl").AddComponent<ResetControl>().SendMessage("Reset");
        foreach (string key in new[] { "gameLevel", "coin", "Forrest2_lvl", "MeiZiUnlockTips1000006", "Army1000006", "PlayerSkiLevel" })
            Assert.False(PlayerPrefs.HasKey(key), key);
        Assert.Equal(1, PlayerPrefs.GetInt("Forrest1_lvl"));

        // Same file as before, so this run sees the profile exactly as Reset left it.
        EngineHost.Reset(prefs);
        Assert.Equal("Mini_Game", TitleTests.StartFromTitle());
        Assert.Equal(0, MaterialControl.instance.m_hasMaterialTable["30001001"]);
        Assert.Equal(1, GetMeiziData.instance.GetMeiZiGrade(1000006));
        Assert.Empty(EngineHost.Exceptions);
    }
}
