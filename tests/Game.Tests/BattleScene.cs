using System.IO;
using UnityEngine;

/// <summary>
/// The battle scene (Mini_Game) as the tests need it: the dialogue's FinishDialog, the start
/// banner under the HUD, one heroine in the team (10 water, no cooldown; saved at blood 100 and
/// the given attack) with her warrior button, the forest configuration, JerryBase at x -20, the
/// Hero behind it at x -25, and a level of one wave of one enemy coming from x 10. Units have a
/// body box and a "RangeCollider2" child box.
/// </summary>
class BattleScene
{
    public FinishDialog finish;
    public ActionButton warriorButton;
    /// <summary>"Spell Buttons_new/0" to "/2"; those without an equipped skill go off.</summary>
    public ActionButton[] spellButtons = new ActionButton[3];
    public StarStrike_Base jerryBase;
    public StarStrike_ArmyUnit hero;
    public GameObject[] winObjects, loseObjects;

    public BattleScene(int heroineDamage, int enemyLife, int enemyDamage)
    {
        EngineHost.Reset(Path.GetTempFileName());
        UserFile.LoadAllResource();
        GetMeiziData.Reset();
        GetMeiziData.instance.m_hasMeiZiDateTabel["1000003"] = "1'0'100'" + heroineDamage;
        new GameObject("UserProfile").AddComponent<UserProfileManager>();
        new GameObject("ForrestConfiguration").AddComponent<FD_ForrestConfiguration>();
        EngineHost.RegisterPrefab("Cube2", new GameObject("Cube2", typeof(Skill.EffectBehaviour)));
        new GameObject("AnimationController").AddComponent<AnimationController>();
        new GameObject("KillEnemiesManager").AddComponent<KillEnemiesManager>();
        foreach (string key in new[] { "id", "price", "cooldown", "mark" })
            PlayerPrefs.SetString("slot0_" + key, key == "price" ? "10" : key == "id" ? "1000003" : "0");

        GameObject prompt = new GameObject("LevelPrompt");
        prompt.AddComponent<StarStrike_StartLevelPrompt>().enabled = false;
        GameObject hud = new GameObject("In Game EZGUI");
        hud.SetActive(false);
        InGameUIDemo demo = hud.AddComponent<InGameUIDemo>();
        demo.warriorPrefabs = new[] { Unit("Heroine", 120, 25) };
        warriorButton = Scene.Kid<ActionButton>(hud, "0");
        warriorButton.gameObject.AddComponent<UIButton>();
        demo.warriorButtons = new[] { warriorButton };
        demo.spawnPoint = At("HeroineSpawn", -18);
        GameObject spells = Scene.Kid(hud, "Spell Buttons_new");
        for (int i = 0; i < spellButtons.Length; i++)
        {
            spellButtons[i] = Scene.Kid<ActionButton>(spells, i.ToString());
            spellButtons[i].gameObject.AddComponent<UIButton>();
        }
        demo.spellButtons = spellButtons;
        Banner(Scene.Kid(hud, "StartFight"));

        GameObject baseObj = new GameObject("JerryBase", typeof(CenterOffset), typeof(BoxCollider));
        baseObj.transform.position = new Vector3(-20, 0, 0);
        baseObj.SetActive(false);
        jerryBase = baseObj.AddComponent<StarStrike_Base>();
        hero = Unit("Hero", 0, 0).GetComponent<StarStrike_ArmyUnit>();
        hero.unitType = UnitType.HERO;
        hero.transform.position = new Vector3(-25, 0, 0);
        hero.gameObject.SetActive(false);

        winObjects = new[] { Off("WinBattleControl"), Off("SuccessController") };
        loseObjects = new[] { Off("CombatFailure"), Off("CombatFailureRock"), Off("LoseController") };
        StarStrike_LevelManager level = new GameObject("LevelManager").AddComponent<StarStrike_LevelManager>();
        level.level = new StarStrike_LevelDefinition { waves = new[] { new StarStrike_WaveDefinition { enemyPrefab = Unit("Enemy", enemyLife, enemyDamage) } } };
        level.tomSpawnPoint = At("TomSpawn", 10);
        level.winObjects = winObjects;
        level.loseObjects = loseObjects;

        finish = new GameObject("FinishDialog").AddComponent<FinishDialog>();
        finish.m_ObjLevelPromt = prompt;
        finish.m_InGameUIDemo = hud;
        finish.m_ObjJerryBase = baseObj;
        finish.m_ObjHero = hero.gameObject;
        finish.m_ObjNvPu1 = Off("NvPu1");
        finish.m_ObjNvPu2 = Off("NvPu2");
        finish.m_ObjHuaPao = Off("HuaPao");
    }

    /// <summary>
    /// The dialogue is over: the battle objects come on and the banner runs until IN_GAME.
    /// </summary>
    public bool Begin()
    {
        finish.GameBegin();
        return EngineHost.RunUntil(() => Is(StarStrike_GameState.IN_GAME), 300);
    }

    public static bool Is(StarStrike_GameState state)
    {
        return StarStrike_GameStateManager.GetInstance().IsCurrentState(state);
    }

    /// <summary>A unit, taken out of the scene as a prefab unless it is the Hero.</summary>
    static GameObject Unit(string name, int life, int damage)
    {
        GameObject body = new GameObject(name, typeof(CenterOffset), typeof(BoxCollider));
        StarStrike_ArmyUnit unit = body.AddComponent<StarStrike_ArmyUnit>();
        unit.maxLife = life;
        unit.m_Damage = damage;
        unit.speed = 5;
        unit.attackInterval = 0.5f;
        GameObject range = Scene.Kid(body, "RangeCollider2");
        range.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
        range.AddComponent<StarStrike_RangeCollider2>().armyUnit = unit;
        if (name != "Hero")
            EngineHost.RegisterPrefab(name, body);
        return body;
    }

    /// <summary>
    /// StartFightController with a blank object for each of its pieces; "start" holds the
    /// renderer it resets after the fade.
    /// </summary>
    static void Banner(GameObject obj)
    {
        StartFightController banner = Scene.Wire(obj.AddComponent<StartFightController>());
        Scene.Kid(banner.start, "0/0");
    }

    static Transform At(string name, float x)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, 0, 0);
        return obj.transform;
    }

    static GameObject Off(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }
}
