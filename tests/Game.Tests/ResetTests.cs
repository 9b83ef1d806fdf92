using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4, job J29: ResetControl.Reset, reached by its message name, leaves a new player's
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

        EngineHost.Reset(prefs);
        EngineHost.RegisterScene("FD_init", () =>
        {
            new GameObject("UserProfile").AddComponent<UserProfileManager>();
            new GameObject("LvlManager").AddComponent<LoadingManager>();
            new GameObject("RunSdk").AddComponent<RunSdk>();
            GameObject title = new GameObject("Title");
            title.SetActive(false);
            FD_TitleController controller = HubPieces.Wire(title.AddComponent<FD_TitleController>());
            controller.roleId = new int[] { 1000003 };
            title.SetActive(true);
        });
        EngineHost.RegisterScene("Loading", () => HubPieces.Wire(new GameObject("Loading").AddComponent<LoadingScene>()));
        Application.LoadLevel("FD_init");
        EngineHost.Frame();
        EngineHost.Click(new Vector3(480, 320, 0));
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Mini_Game", 600));
        Assert.Equal(0, MaterialControl.instance.m_hasMaterialTabel["30001001"]);
        Assert.Equal(1, GetMeiziData.instance.GetMeiZiGrade(1000006));
        Assert.Empty(EngineHost.Exceptions);
    }
}
