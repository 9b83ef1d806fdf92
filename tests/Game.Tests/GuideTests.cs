using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The new-player guide. GuideInstance is a process-wide singleton, so each test (and each
/// "restart") drops it, as a new run of the game would.
/// </summary>
public class GuideTests
{
    static Animation Clips(GameObject obj, params string[] names)
    {
        Animation anim = obj.AddComponent<Animation>();
        foreach (string name in names)
            anim.AddClip(new AnimationClip { length = 0.5f, wrapMode = name == "Click" ? WrapMode.Loop : WrapMode.Once }, name);
        return anim;
    }

    static GameObject Prefab(string name, System.Type step)
    {
        GameObject obj = new GameObject(name);
        obj.AddComponent(step);
        EngineHost.RegisterPrefab(name, obj);
        return obj;
    }

    /// <summary>
    /// The hub at guide step 2: the mask, the guide's prefabs, the button the step points at, and
    /// GuideChoose holding step 2 (a text dialog, then a click on "ModeButton") and step 3.
    /// </summary>
    static GameObject BuildHub(out UIButton target, out GameObject choose, bool dialogEndsStep = false)
    {
        EngineHost.Reset(System.IO.Path.GetTempFileName());
        Scene.RestartGuide();
        PlayerPrefs.SetInt("GuideStep", 2);
        new GameObject("UserProfile").AddComponent<UserProfileManager>();
        GameObject ui = new GameObject("UserUI");
        Clips(new GameObject("Masking", typeof(GuideMask)), "masking", "masked");
        target = new GameObject("ModeButton").AddComponent<UIButton>();
        target.transform.parent = ui.transform;

        GameObject dialog = Prefab("Dialoging_1", typeof(DialogingText));
        Clips(dialog, "Dialoging2_1", "Dialoging2_2");
        DialogingText text = dialog.GetComponent<DialogingText>();
        text.m_text = dialog.AddComponent<TextMesh>();
        text.m_buttom = new GameObject("Close").AddComponent<UIButton>();
        text.m_buttom.transform.parent = dialog.transform;
        GameObject finger = Prefab("GuideFinger", typeof(GuideFinger));
        Clips(finger, "Click");
        finger.GetComponent<GuideFinger>().m_finger = finger.transform;

        GuideClick click = Prefab("Step2Click", typeof(GuideClick)).GetComponent<GuideClick>();
        click.m_name = "ModeButton";
        click.m_time = 0.5f;
        click.collider = new GameObject("Blocker", typeof(BoxCollider));
        click.isLastStep = click.m_MaskOff = true;
        GuideDialog say = Prefab("Step2", typeof(GuideDialog)).GetComponent<GuideDialog>();
        say.m_msg = "Choose a mode.";
        say.m_DelyTime = 0.5f;
        say.m_MaskOn = true;
        say.next = dialogEndsStep ? null : click.gameObject;
        say.isLastStep = dialogEndsStep;

        choose = new GameObject("GuideChoose");
        choose.SetActive(false);
        choose.AddComponent<GuideChoose>().m_guide = new[] { null, say.gameObject, Prefab("Step3", typeof(GuideDialog)) };
        choose.SetActive(true);
        return ui;
    }

    [Fact]
    public void PressingTheShownControlAdvancesAndSavesTheStep()
    {
        GameObject ui = BuildHub(out UIButton target, out GameObject choose);
        EngineHost.RunFor(1);
        Assert.Equal("Choose a mode.", GameObject.Find("Dialoging_1(Clone)").GetComponent<TextMesh>().text);
        GameObject.Find("Dialoging_1(Clone)/Close").GetComponent<UIButton>().Press();

        // The dialog closes; the click step points the finger at the button, lifted above the mask.
        EngineHost.RunFor(2);
        Assert.Null(GameObject.Find("Step2(Clone)"));
        Assert.NotNull(GameObject.Find("UserUI/GuideFinger(Clone)"));
        Assert.Equal(LayerMask.NameToLayer("Guide"), target.gameObject.layer);
        Assert.Equal(2, PlayerPrefs.GetInt("GuideStep"));

        target.Press();
        EngineHost.RunFor(1);
        Assert.Equal(3, PlayerPrefs.GetInt("GuideStep"));
        Assert.Equal(0, target.gameObject.layer);
        Assert.Null(target.GetComponent<GuideButton>());
        Assert.Equal(1, ui.transform.childCount); // the step and its finger removed themselves
        Assert.Empty(EngineHost.Exceptions);

        // A restart reads the saved step back through UserProfileManager and resumes at step 3.
        Scene.RestartGuide();
        choose.SetActive(false);
        choose.SetActive(true);
        Assert.Equal(3, GuideInstance.Instance.GetGuideStep());
        Assert.NotNull(GameObject.Find("Step3(Clone)"));
    }

    [Fact]
    public void ClosingADialogThatEndsTheStepSavesIt()
    {
        BuildHub(out UIButton target, out GameObject choose, true);
        EngineHost.RunFor(1);
        GameObject.Find("Dialoging_1(Clone)/Close").GetComponent<UIButton>().Press();
        EngineHost.RunFor(1);
        Assert.Null(GameObject.Find("Step2(Clone)"));
        Assert.Equal(3, PlayerPrefs.GetInt("GuideStep"));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// A battle of stage gameId at guide step, its HUD under "FD_MiNiGame" where the guides look
    /// for it.
    /// </summary>
    static BattleScene TutorialBattle(int step, string gameId)
    {
        BattleScene scene = new BattleScene(50, 40, 5);
        Scene.RestartGuide();
        PlayerPrefs.SetInt("GuideStep", step);
        PlayerPrefs.SetString("gameID", gameId);
        scene.finish.m_InGameUIDemo.transform.parent = new GameObject("FD_MiNiGame").transform;
        return scene;
    }

    /// <summary>
    /// A guide mask "name" whose StepControl plays its step clip at each of the given waits; its
    /// first child holds the clips GuideStep1 plays on it and a TextMesh.
    /// </summary>
    static StepControl Mask(string name, params float[] waits)
    {
        StepControl steps = new GameObject(name).AddComponent<StepControl>();
        steps.m_MainObj = Scene.Kid(steps.gameObject, "Anim");
        Clips(steps.m_MainObj, "step", "maskanim", "maskanim2", "tankuanganim", "hidetankuang");
        Scene.Kid<TextMesh>(steps.m_MainObj, "Text");
        steps.m_arrWaitTime = waits;
        steps.m_arrObjPos = new Vector3[waits.Length];
        steps.m_arrAnimName = Enumerable.Repeat("step", waits.Length).ToArray();
        steps.m_bPlayAnim = Enumerable.Repeat(true, waits.Length).ToArray();
        steps.m_arrText = new string[5];
        return steps;
    }

    /// <summary>
    /// First battle (2001001) at guide step 1: after the start banner the guide holds the enemy
    /// where it is, and the move buttons stay dead until its mask has run four steps. The Hero,
    /// walked up beside the enemy (no meeting while he moves) and let go, meets it, and the guide
    /// stops the game there.
    /// </summary>
    [Fact]
    public void FirstBattleGuideStopsWhenTheWalkedUpHeroMeetsTheEnemy()
    {
        BattleScene scene = TutorialBattle(1, "2001001");
        GameObject hud = scene.finish.m_InGameUIDemo;
        HUDManager move = Scene.Kid<HUDManager>(hud, "HUDManager");
        move.backButton = Scene.Kid<UIButton>(hud, "Back");
        move.forwardButton = Scene.Kid<UIButton>(hud, "Forward");
        move.hero = scene.hero;
        scene.hero.transform.position = Vector3.zero;
        new GameObject("Finger");
        GuideStep1 guide = Scene.Kid<GuideStep1>(hud, "Guide1");
        guide.gameObject.SetActive(false);
        StarStrike_StartLevelPrompt.instance.Guide = guide.gameObject;
        guide.Hero = scene.hero;
        guide.Mask1 = Mask("Mask1", 1, 0.1f, 0.1f, 0.1f).gameObject;
        StepControl tankuang = Mask("Tankuang");
        tankuang.enabled = false;
        guide.Tankuang = tankuang.gameObject;
        Scene.Wire(guide);

        Assert.True(scene.Begin());
        move.forwardButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
        EngineHost.RunFor(1);
        Assert.Equal(0, scene.hero.transform.position.x);
        Transform enemy = CharacterList.getCharacterList().GetToms()[0].transform;
        Assert.True(EngineHost.RunUntil(() => scene.hero.transform.position.x > enemy.position.x - 2.4f, 300));
        EngineHost.Frames(2);
        Assert.Equal(1, Time.timeScale);

        move.forwardButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        EngineHost.Frames(2);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Past the first battle (guide step 2), the first battle's guide goes away without running.
    /// </summary>
    [Fact]
    public void FirstBattleGuideLeavesAtLaterSteps()
    {
        TutorialBattle(2, "2001002");
        GameObject guide = new GameObject("Guide1", typeof(GuideStep1));
        EngineHost.Frame();
        Assert.True(guide == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Third battle (2001003) at guide step 4: once the start banner is over the game stops, the
    /// guide brings the water counter and warrior button 0 into view, and after 10 real seconds
    /// the game goes on and the guide object goes away.
    /// </summary>
    [Fact]
    public void BattleGuidePausesAndResumesTheGame()
    {
        BattleScene scene = TutorialBattle(4, "2001003");
        Transform hud = scene.finish.m_InGameUIDemo.transform;
        GameObject buttons = new GameObject("Warrior Buttons");
        buttons.transform.parent = hud;
        scene.warriorButton.transform.parent = buttons.transform;
        new GameObject("Water Power").transform.parent = hud;
        GameObject guide = new GameObject("Guide4", typeof(GuideStep4));
        guide.transform.parent = hud;
        guide.SetActive(false);
        StarStrike_StartLevelPrompt.instance.Guide4 = guide;
        InGameUIDemo demo = hud.GetComponent<InGameUIDemo>();

        Assert.True(scene.Begin());
        Assert.True(EngineHost.RunUntil(() => Time.timeScale == 0, 30));
        Assert.True(guide.activeSelf);
        float water = demo.water, time = Time.time;
        EngineHost.RunFor(6);
        Assert.Equal(water, demo.water);
        Assert.Equal(time, Time.time);
        Assert.Equal(-317.6251f, scene.warriorButton.transform.localPosition.x, 3);

        Assert.True(EngineHost.RunUntil(() => Time.timeScale == 1, 150));
        EngineHost.RunFor(1);
        Assert.True(guide == null);
        Assert.True(demo.water > water);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Second battle (2001002) at guide step 2, Fireball in spell slot 0: the game stops when the
    /// Hero first meets an enemy, and after 4.2 real seconds the guide frees the spell button. The
    /// press on it casts the skill and lets the game go on; with the enemy gone the guide stops
    /// once more to show the progress bar, then goes away.
    /// </summary>
    [Fact]
    public void SecondBattleGuideGoesOnAfterThePressOnTheFreedButton()
    {
        BattleScene scene = TutorialBattle(2, "2001002");
        PlayerPrefs.SetString("sp_slot0_id", "90002001");
        GameObject hud = scene.finish.m_InGameUIDemo;
        new GameObject("Progress_new");
        // The enemy reaches the Hero after Fireball's 10 s cooldown.
        scene.jerryBase.transform.position = new Vector3(-60, 0, 0);
        scene.hero.transform.position = new Vector3(-30, 0, 0);
        scene.spellButtons[0].childIcon = Scene.Kid(scene.spellButtons[0].gameObject, "Icon");
        scene.spellButtons[0].childIcon.renderer.sharedMaterials = new Material[2];
        GuideStep2 guide = Scene.Kid<GuideStep2>(hud, "Guide2");
        guide.Hero = scene.hero;
        UIButton spell = scene.spellButtons[0].GetComponent<UIButton>();

        Assert.True(scene.Begin());
        Assert.True(EngineHost.RunUntil(() => Time.timeScale == 0, 600));
        spell.Press();
        EngineHost.RunFor(4);
        Assert.Equal(0, Time.timeScale);
        EngineHost.RunFor(0.5f);
        spell.Press();
        Assert.Equal(1, Time.timeScale);
        EngineHost.Frames(5);
        Assert.Empty(CharacterList.getCharacterList().GetToms());

        Assert.True(EngineHost.RunUntil(() => guide == null, 300));
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(EngineHost.Exceptions);
    }
}
