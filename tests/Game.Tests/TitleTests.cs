/*
 * Plays the start of the game from the title scene. StartFromTitle registers the title and loading
 * scenes, clicks once, waits for the loading scene to come and go, and returns the name of the
 * scene reached.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    internal static string StartFromTitle()
    {
        EngineHost.RegisterScene("FD_init", Program.BuildTitle);
        EngineHost.RegisterScene("Loading", Program.BuildLoading);
        Application.LoadLevel("FD_init");
        EngineHost.Frame();
        EngineHost.Click(new Vector3(480, 320, 0));
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Loading", 300));
        // Each wait allows up to 300 frames. The scene after Loading depends on the saved
        // gameLevel, as the two tests show.
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName != "Loading", 300));
        Assert.Empty(EngineHost.Exceptions);
        return Application.loadedLevelName;
    }

    [Fact]
    public void NewPlayerGoesFromTitleThroughLoadingToTheFirstBattle()
    {
        EngineHost.Reset(System.IO.Path.GetTempFileName());
        Assert.Equal("Mini_Game", StartFromTitle());
        Assert.NotNull(UserFile.Instance.m_hasRoleDicContent);
    }

    [Fact]
    public void PlayerPastTheFirstStageGoesToTheHub()
    {
        EngineHost.Reset(System.IO.Path.GetTempFileName());
        PlayerPrefs.SetInt("gameLevel", 3);
        Assert.Equal("FD_ChooseLevel", StartFromTitle());
    }
}
