using UnityEngine;
using Xunit;

public class TitleTests
{
    static void BuildTitle()
    {
        new GameObject("UserProfile").AddComponent<UserProfileManager>();
        new GameObject("LvlManager").AddComponent<LoadingManager>();
        new GameObject("RunSdk").AddComponent<RunSdk>();
        GameObject audio = new GameObject("Audio");
        MusicPlayer music = audio.AddComponent<MusicPlayer>();
        music.Sound = audio.AddComponent<AudioSource>();
        GameObject title = new GameObject("Title");
        title.SetActive(false);
        FD_TitleController controller = title.AddComponent<FD_TitleController>();
        controller.version = new GameObject("version").AddComponent<SpriteText>();
        controller.music = music;
        controller.roleId = new int[] { 1000003 };
        title.SetActive(true);
    }

    internal static string StartFromTitle()
    {
        EngineHost.RegisterScene("FD_init", BuildTitle);
        EngineHost.RegisterScene("Loading", () =>
        {
            LoadingScene loading = new GameObject("Loading").AddComponent<LoadingScene>();
            loading.Black = new GameObject("Black");
        });
        Application.LoadLevel("FD_init");
        EngineHost.Frame();
        EngineHost.Click(new Vector3(480, 320, 0));
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Loading", 300));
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
