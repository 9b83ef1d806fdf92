/*
 * Builds the level-select scene in the test engine from plain objects and hands back the pieces
 * the tests press and read. NewProfile resets the engine to a new save and loads the tables. Open
 * then registers a builder for FD_ChooseLevel that adds the profile, loading manager, top bar and
 * door, runs the caller's build last, loads the scene and runs two frames. BuildMap is meant to
 * run inside that build: it lays out two worlds of three stages, the team slots, the role and
 * skill icons and the preparation room, and returns them in a Map. Obj, Btn, Text, Team and
 * Rewards are the small builders the rest rely on.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// FD_ChooseLevel for the battleground and boss tests: profile, LvlManager, top bar buttons (CutControl), the door,
/// team slots, and the world map with its preparation room. Every object has a renderer, as the scene's meshes do.
/// </summary>
static class Battleground
{
    /// <summary>A fresh profile past the guide, with the tables loaded (the title screen's load).</summary>
    public static void NewProfile()
    {
        // Each profile gets its own new temporary save file, so no state carries over from an
        // earlier test.
        EngineHost.Reset(Path.GetTempFileName());
        Scene.RestartGuide();
        // Set after RestartGuide, so step 8 is what stays in place whatever RestartGuide writes.
        PlayerPrefs.SetInt("GuideStep", 8);
        UserFile.LoadAllResource();
    }

    /// <summary>Loads FD_ChooseLevel with the hub objects plus what build adds, and runs Awake and Start.</summary>
    public static void Open(Action build)
    {
        MaterialControl.Reset();
        // Scenes the choose-level code may load or spawn are registered with empty bodies, so
        // loading them finds something instead of failing.
        EngineHost.RegisterScene("Loading", () => { });
        EngineHost.RegisterPrefab("Prefabs/IceCreamDialog", new GameObject("IceCreamDialog"));
        EngineHost.RegisterScene("FD_ChooseLevel", () =>
        {
            new GameObject("UserProfile").AddComponent<UserProfileManager>();
            new GameObject("LvlManager").AddComponent<LoadingManager>();
            new GameObject("AnimationController").AddComponent<AnimationController>();
            GameObject bar = Obj("CutControl");
            CutControl cut = bar.AddComponent<CutControl>();
            // The top bar is kept disabled; only its fields are filled.
            cut.enabled = false;
            cut.userUI = Obj("UserUI", bar);
            cut.readyRommButton = Btn("ReadyRoom", bar);
            cut.readyRoomTitle = Btn("ReadyRoomTitle", bar);
            cut.battlegroundButton = Btn("Battleground", bar);
            cut.battlegroundTitle = Btn("BattlegroundTitle", bar);
            DoorController door = Obj("DoorController").AddComponent<DoorController>();
            door.door = Obj("Door", door.gameObject);
            door.leftDoor = Obj("Left", door.door);
            door.rightDoor = Obj("Right", door.door);
            // Unlike the other door pieces, the background starts inactive.
            door.background = Obj("Background", door.door, false);
            door.effect = Obj("Effect", door.door);
            door.audioEffect = Obj("AudioEffect", door.door);
            door.exclamationMark = Obj("Mark", door.door);
            // The caller's objects are built last, after the shared hub objects already exist.
            build();
        });
        Application.LoadLevel("FD_ChooseLevel");
        // Two frames let every component's Awake and Start run before Open returns.
        EngineHost.Frames(2);
    }

    /// <summary>The door closes (its callback runs) and opens.</summary>
    public static void Door() { EngineHost.RunFor(1.5f); }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // A null parent makes a root-level object.
        GameObject g = Scene.Kid(parent, name);
        g.SetActive(active);
        return g;
    }

    public static UIButton Btn(string name, GameObject parent, bool active = true)
    {
        return Obj(name, parent, active).AddComponent<UIButton>();
    }

    public static SpriteText Text(string name, GameObject parent, string text = "")
    {
        SpriteText t = Obj(name, parent).AddComponent<SpriteText>();
        t.Text = text;
        return t;
    }

    /// <summary>The five team slots ArmySelectControl.ShowPreviousArmySelection draws (the list itself stays off).</summary>
    public static Transform Team(GameObject parent)
    {
        ArmySelectControl army = Obj("ArmyUI", parent).AddComponent<ArmySelectControl>();
        army.enabled = false;
        // Five slots, each with a back/icon child and an X button at the same index, plus room for
        // nine army textures.
        army.m_ObjSelectArmyArrPrefab = new GameObject[5];
        army.m_HideX = new UIButton[5];
        army.ArmyTexture = new Texture2D[9];
        for (int i = 0; i < 5; i++)
        {
            army.m_ObjSelectArmyArrPrefab[i] = Obj("Slot" + i, army.gameObject);
            Obj("icon", Obj("back", army.m_ObjSelectArmyArrPrefab[i]));
            army.m_HideX[i] = Btn("X", army.m_ObjSelectArmyArrPrefab[i]);
        }
        return army.transform;
    }

    public static GameObject Rewards(string name, GameObject parent, int count)
    {
        GameObject items = Obj(name, parent);
        // Items are numbered from 1 up to count inclusive; a count of 0 leaves an empty parent.
        for (int i = 1; i <= count; i++)
        {
            GameObject item = Obj("Item" + i, items);
            item.AddComponent<UIButton>();
            Obj("ItemIcon", item);
            Obj("ItemBG", item);
            Obj("Icon Background", item);
            Text("ItemText", item);
            Text("Text", item);
            Text("Num", item);
        }
        return items;
    }

    public class Map
    {
        public GameObject selectLevel, room, world1, world2;
        public CutWorld cutWorld;
        public InitPreparation prep;
        public InitPlayerChoice choose;
        public UIButton start;
        public SuccessController result;
        /// <summary>
        /// Ids up to 2001003 are searched in World1 and the rest in World2; the path repeats the id
        /// because the stage object and its button share that name.
        /// </summary>
        public UIButton Stage(int id) { return (id <= 2001003 ? world1 : world2).transform.Find(id + "/" + id).GetComponent<UIButton>(); }
        /// <summary>
        /// Reads the &lt;id&gt;Victory marker under World1's BG.
        /// </summary>
        public bool Victory(int id) { return world1.transform.Find("BG/" + id + "Victory").gameObject.activeSelf; }
    }

    /// <summary>The world map (World1: stages 2001001-3, World2: 2001004-6) and the preparation room with its
    /// mop-up panel, banner and result panel (SuccessController, isMopUp); the "出征" button invokes StartGame.
    /// Team and skill icons (InitPlayerChoice) sit beside the map.</summary>
    public static Map BuildMap()
    {
        Map m = new Map();
        m.selectLevel = Obj("SelectLevel");
        m.room = Obj("PreparationRoom", null, false);
        GameObject worlds = Obj("Worlds", m.selectLevel);
        for (int w = 1; w <= 2; w++)
        {
            GameObject world = Obj("World" + w, worlds, false);
            GameObject bg = Obj("BG", world);
            // Only BG carries the NotLevel tag; the stage children beside it do not.
            bg.tag = "NotLevel";
            for (int s = 1; s <= 3; s++)
            {
                // Ids run on across worlds: world 2, stage 1 gives 2001000 + 3 + 1 = 2001004.
                string id = (2001000 + (w - 1) * 3 + s).ToString();
                GameObject stage = Obj(id, world);
                Btn(id, stage);
                Obj("Chassis", stage);
                // Victory markers start inactive, so Victory is false until something turns one
                // on.
                Obj(id + "Victory", bg, false);
            }
        }
        m.world1 = worlds.transform.Find("World1").gameObject;
        m.world2 = worlds.transform.Find("World2").gameObject;
        MapInit map = m.selectLevel.AddComponent<MapInit>();
        map.selectLevel = m.selectLevel;
        map.preparationRoom = m.room;
        map.father = worlds.transform;
        map.levelText = Text("LevelText", m.selectLevel);
        m.cutWorld = m.selectLevel.AddComponent<CutWorld>();
        m.cutWorld.worlds = worlds.transform;
        // The page counter starts at 1 of 2, matching the two worlds in worldList.
        m.cutWorld.current = Text("Current", m.selectLevel, "1");
        m.cutWorld.max = Text("Max", m.selectLevel, "2");
        m.cutWorld.armyUI = Team(m.selectLevel);
        m.cutWorld.worldList = new System.Collections.Generic.List<Transform> { m.world1.transform, m.world2.transform };
        Scene.Wire(m.cutWorld);
        WorldMapsController slide = m.selectLevel.AddComponent<WorldMapsController>();
        slide.world = m.world1.transform;
        Scene.Wire(slide);
        m.choose = Obj("PlayerChoose").AddComponent<InitPlayerChoice>();
        Scene.Wire(m.choose);
        for (int i = 1; i <= 5; i++)
        {
            // Five role and five skill icons go under the roles and skills objects, which are read
            // only after Scene.Wire(m.choose) has run.
            Obj("Icon", Obj("Role" + i, m.choose.roles.gameObject));
            Obj("Icon", Obj("Skill" + i, m.choose.skills.gameObject));
        }

        m.prep = m.room.AddComponent<InitPreparation>();
        m.prep.rewardItems = Rewards("RewardItems", m.room, 3);
        Obj("Tag", (m.prep.costButton = Btn("CostButton", m.room)).gameObject);
        m.prep.mopCostCurrent = Text("MopCostCurrent", m.room).gameObject;
        GameObject banner = m.prep.mopUpAnimation = Obj("MopUpAnimation", m.room, false);
        MopUpAnimation anim = banner.AddComponent<MopUpAnimation>();
        // Both banner speeds are set to 0.05.
        anim.mopUpTextIconSpeed = anim.mopUpProgressBarSpeed = 0.05f;
        // The result panel sits inactive three levels below MopUpPanel.
        SuccessController result = m.result = Obj("Result", Obj("B", Obj("A", Obj("MopUpPanel"))), false).AddComponent<SuccessController>();
        anim.mopUpSuccess = result.gameObject;
        Scene.Wire(anim);
        result.isMopUp = true;
        // Four material items and two path points for the mop-up result.
        result.materials = Rewards("Materials", result.gameObject, 4).transform;
        result.path = new[] { Obj("P1", result.gameObject).transform, Obj("P2", result.gameObject).transform };
        Scene.Wire(result);
        Scene.Wire(m.prep);
        LevelControl level = m.room.AddComponent<LevelControl>();
        level.selectLevel = m.selectLevel;
        level.preparationRoom = m.room;
        level.rewardItems = m.prep.rewardItems.transform;
        // Read only after Scene.Wire(m.prep), since no line here assigns expend.
        level.expenditureIceCream = m.prep.expend;
        Scene.Wire(level);
        m.start = Btn("Start", m.room);
        m.start.scriptWithMethodToInvoke = level;
        m.start.methodToInvoke = "StartGame";
        return m;
    }
}
