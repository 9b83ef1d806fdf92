/*
 * Tests the notice board, the staff window, background music, the shared sound player, the Android
 * exit key and the internet clock. Each test starts on a fresh preferences file, and most also
 * check that no exceptions were recorded. A scene's objects are built in a callback given to
 * EngineHost.RegisterScene, and that callback runs when Application.LoadLevel loads the scene's
 * name. Frames are then stepped so the components' Start and Update run before the checks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NoticeMusicTests
{
    [Fact]
    public void NoticeAndStaffTextOpenWithTheSliderWhenLongerThanTheWindow()
    {
        // A new temporary preferences file keeps earlier tests' saved values out, and
        // LoadAllResource loads the game tables before any scene reads them.
        EngineHost.Reset(Path.GetTempFileName());
        UserFile.LoadAllResource();
        // Both are set inside the scene callback, so they stay null until LoadLevel runs it.
        MakeItemReady notice = null;
        EventController events = null;
        EngineHost.RegisterScene("FD_ChooseLevel", () =>
        {
            GameObject board = new GameObject("Notice");
            // The board stays inactive while its fields are wired, so MakeItemReady starts with
            // all of them in place once SetActive(true) below runs.
            board.SetActive(false);
            notice = board.AddComponent<MakeItemReady>();
            notice.slider = Scene.Kid<UISlider>(board, "Slider");
            notice.title = Scene.Kid<SpriteText>(board, "Title");
            notice.scrollList = Scene.Kid<UIScrollList>(board, "ScrollList").gameObject;
            notice.content = Scene.Kid<SpriteText>(notice.scrollList, "Content");
            board.SetActive(true);

            GameObject staff = new GameObject("StaffWindow");
            StaffController controller = staff.AddComponent<StaffController>();
            controller.scrollList = Scene.Kid<UIScrollList>(staff, "ScrollList");
            controller.content = Scene.Kid<SpriteText>(controller.scrollList.gameObject, "Content");
            // The opened window's slider is later reached through this controller, so it must
            // point at both the list and the slider.
            SliderEventController slider = controller.scrollList.gameObject.AddComponent<SliderEventController>();
            slider.scrollList = controller.scrollList;
            slider.slider = Scene.Kid<UISlider>(staff, "Slider");
            // Opening instantiates this registered object, and Unity names the copy
            // "StaffWindow(Clone)", which is the name the checks below search for.
            EngineHost.RegisterPrefab("Prefabs/StaffWindow", staff);
            events = Scene.Kid<EventController>(null, "Event");
            events.staffWindow = staff;
            events.openBtn = Scene.Kid<UIButton>(events.gameObject, "StaffWindowOpen");
            events.closeBtn = Scene.Kid<UIButton>(events.gameObject, "StaffWindowClose");
        });
        Application.LoadLevel("FD_ChooseLevel");
        EngineHost.Frames(2);
        Assert.Equal("Welcome", notice.title.text);
        Assert.StartsWith("New levels are open.", notice.content.text);
        // The slider is shown only because the notice text is longer than its window.
        Assert.True(notice.slider.gameObject.activeSelf);

        events.openBtn.Press();
        EngineHost.Frames(2);
        GameObject window = GameObject.Find("StaffWindow(Clone)");
        Assert.True(window.GetComponentInChildren<SliderEventController>().slider.gameObject.activeSelf);
        Assert.StartsWith("Made by", window.GetComponent<StaffController>().content.Text);
        events.closeBtn.Press();
        EngineHost.Frame();
        // Close destroys the copy, and a second press must make a new one at once, with no frame
        // in between.
        Assert.Null(GameObject.Find("StaffWindow(Clone)"));
        events.openBtn.Press();
        Assert.NotNull(GameObject.Find("StaffWindow(Clone)"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HubPlaysTheMenuTrackBattleAFightTrackLoadingNoneAndPitchFollowsSpeed()
    {
        EngineHost.Reset(Path.GetTempFileName());
        UserFile.LoadAllResource();
        // FD_init makes the profile and the music controller once, and the later loads check which
        // track that controller picks for each scene.
        EngineHost.RegisterScene("FD_init", () =>
        {
            Scene.Kid<UserProfileManager>(null, "UserProfile");
            Scene.Kid<BackgroundMusicController>(null, "BackgroundMusic");
        });
        Application.LoadLevel("FD_init");
        EngineHost.Frame();
        // Loads a level, runs 51 frames (one past the 50-frame check), and returns the playing
        // clips' names joined by commas, so "" means silence and FD_ChooseLevel gives "menuBg".
        Func<string, string> playing = level =>
        {
            Application.LoadLevel(level);
            EngineHost.Frames(51);
            return string.Join(",", AudioManager.Instance.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
        };
        Assert.Equal("menuBg", playing("FD_ChooseLevel"));
        // With time at double speed, the music's pitch must follow it to 2 within one frame.
        Time.timeScale = 2f;
        EngineHost.Frame();
        Assert.Equal(2f, AudioManager.Instance.GetComponentInChildren<AudioSource>().pitch);
        Assert.Equal("", playing("Loading"));
        Assert.StartsWith("fightBg", playing("Mini_Game"));
        // A loading scene shorter than the 50-frame check still leaves only the menu track after the fight.
        Application.LoadLevel("Loading");
        // A single frame, so the next load comes before the loading scene's check has run.
        EngineHost.Frame();
        Assert.Equal("menuBg", playing("FD_ChooseLevel"));

        // A voice line plays the clip named by its theAudio row, at the game's speed.
        MusicPlayer voice = Scene.Kid<MusicPlayer>(null, "Audio");
        voice.Sound = voice.gameObject.AddComponent<AudioSource>();
        // The pitch of 2 comes from Time.timeScale, which is still 2 from above.
        voice.Play(8);
        Assert.Equal("voice_addteam", voice.Sound.clip.name);
        Assert.True(voice.Sound.isPlaying);
        Assert.Equal(2f, voice.Sound.pitch);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheSoundPlayerStillPlaysAfterASceneChange()
    {
        EngineHost.Reset(Path.GetTempFileName());
        // The player is first used before any scene load, and it must still play after
        // FD_ChooseLevel has loaded.
        GameSoundPlayer.GetSoundPlayer().PlayWithName("sound_pub_2");
        Application.LoadLevel("FD_ChooseLevel");
        EngineHost.Frame();
        GameSoundPlayer.GetSoundPlayer().PlayWithName("sound_pub_4");
        // The player's object is unnamed, so it is found by Unity's default name.
        GameObject player = GameObject.Find("New Game Object");
        Assert.NotNull(player);
        Assert.Equal("sound_pub_4", player.GetComponent<AudioSource>().clip.name);
        Assert.True(GameSoundPlayer.GetSoundPlayer().SoundIsPlay());
    }

    [Fact]
    public void EscapeExitsThroughThePhoneOnlyOnAndroid()
    {
        EngineHost.Reset(Path.GetTempFileName());
        Scene.Kid<RunSdk>(null, "RunSdk");
        // On the default platform Escape must not reach the activity's doExit, and the same key
        // must reach it once the platform is Android.
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Frame();
        Assert.DoesNotContain("doExit()", AndroidJavaObject.ActivityCalls);
        EngineHost.Platform = RuntimePlatform.Android;
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Contains("doExit()", AndroidJavaObject.ActivityCalls);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WithNoTimeServerTheClockFallsBackToTheDeviceClock()
    {
        EngineHost.Reset(Path.GetTempFileName());
        InternetTime clock = Scene.Kid<InternetTime>(null, "InternetTime");
        clock.timeServer = "http://127.0.0.1:9/time.asp"; // this machine: no time server answers
        DateTime before = DateTime.Now;
        Stopwatch wait = Stopwatch.StartNew();
        // One frame must end within 5 seconds although no server answers, and InternetTime.Now
        // must then fall between the time taken before and one second after now.
        EngineHost.Frame();
        Assert.True(wait.Elapsed.TotalSeconds < 5);
        Assert.Empty(EngineHost.Exceptions);
        Assert.InRange(InternetTime.Now, before, DateTime.Now.AddSeconds(1));
        // A server's answer (GMT) is read as Beijing time.
        Assert.Equal(new DateTime(2016, 12, 15, 18, 35, 2), clock.GetInternetTime("Thu, 15 Dec 2016 10:35:02 GMT"));
    }
}
