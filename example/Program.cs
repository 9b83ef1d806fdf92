using System;
using UnityEngine;

// The start: plays the host's part for the title screen. It builds the title scene's objects as the scene
// would, registers the Loading scene, clicks the title and prints each level as it loads. The tests build
// both scenes with the same builders.
public class Program
{
    static int Main()
    {
        EngineHost.Reset();
        EngineHost.RegisterScene("FD_init", BuildTitle);
        EngineHost.RegisterScene("Loading", BuildLoading);
        Application.LoadLevel("FD_init");
        string shown = null;
        string next = null;
        for (int frame = 0; frame < 3000; frame++)
        {
            // The click's two frames run in this loop, so a level that loads and moves on at once is still seen.
            if (frame == 30) { EngineHost.SetMouse(new Vector3(480, 320, 0)); EngineHost.MouseDown(); }
            if (frame == 31) EngineHost.MouseUp();
            EngineHost.Frame();
            if (Application.loadedLevelName != shown)
            {
                shown = Application.loadedLevelName;
                Console.WriteLine("level: " + shown);
                if (shown == "Loading") next = GameObject.Find("LvlManager").GetComponent<LoadingManager>().GetSceneId();
                else if (next != null && shown == next) return 0;
            }
        }
        Console.WriteLine("the next scene did not load");
        return 1;
    }

    public static void BuildTitle()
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
        controller.start = new GameObject("start").AddComponent<UIButton>();
        controller.version = new GameObject("version").AddComponent<SpriteText>();
        controller.music = music;
        controller.roleId = new int[] { 1000003, 1000004, 1000005 };
        title.SetActive(true);
    }

    public static void BuildLoading()
    {
        GameObject loading = new GameObject("Loading");
        loading.SetActive(false);
        LoadingScene scene = loading.AddComponent<LoadingScene>();
        scene.cam = new GameObject("Camera").AddComponent<Camera>();
        scene.Black = new GameObject("Black");
        loading.SetActive(true);
    }
}
