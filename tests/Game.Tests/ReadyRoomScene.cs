/*
 * Builds the ready room's team screen and skill slots from bare GameObjects, and seeds and reads
 * back a saved team. Hub must run first: it resets the host onto a new preferences file, loads the
 * tables, and makes the profile, music and animation objects the screens use. TeamScreen and
 * SkillSlots each build their panel inactive, wire every field, then activate it. They then run
 * frames so Start and the first animation have run before the panel is returned. Tap presses a
 * control and runs one frame, so whatever the press triggers has happened before the caller
 * checks.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The ready room's team screen (ArmySelectControl) and skill slots (SelectIcon with one
/// SkillEquipMsg card per skill), built as the hub scene holds them, plus the host's tap.
/// </summary>
static class ReadyRoomScene
{
    /// <summary>
    /// Path of the preferences file opened by the latest Hub call, so a test can reset onto the
    /// same saved state later.
    /// </summary>
    public static string prefs;

    /// <summary>A fresh profile at gameLevel, the tables loaded, and the hub's shared objects.</summary>
    public static void Hub(int gameLevel)
    {
        // A new temporary file on each call, so every Hub starts from an empty profile.
        prefs = Path.GetTempFileName();
        EngineHost.Reset(prefs);
        // gameLevel is saved before the tables and the profile object are made, so both see it
        // from the start.
        PlayerPrefs.SetInt("gameLevel", gameLevel);
        UserFile.LoadAllResource();
        new GameObject("UserProfile").AddComponent<UserProfileManager>();
        GameObject audio = new GameObject("Audio");
        // The MusicPlayer plays through an AudioSource on its own object.
        audio.AddComponent<MusicPlayer>().Sound = audio.AddComponent<AudioSource>();
        Scene.Kid(new GameObject("AnimationController", typeof(AnimationController)), "Background");
    }

    /// <summary>A saved team of (id, mark) pairs at 10 water and 3 s cooldown.</summary>
    public static void SaveTeam(params string[] idMark)
    {
        // For pair n the keys are slot{n}_id, _price, _cooldown and _mark.
        // SaveTeam("1000001","0","1000002","1") writes slot0_id=1000001, slot0_mark=0,
        // slot0_price=10 and slot0_cooldown=3, then the same four keys for slot1.
        for (int i = 0; i < idMark.Length; i += 2)
            foreach (string key in new[] { "id", "price", "cooldown", "mark" })
                PlayerPrefs.SetString("slot" + i / 2 + "_" + key, key == "id" ? idMark[i] : key == "mark" ? idMark[i + 1] : key == "price" ? "10" : "3");
    }

    /// <summary>A tap reaches only a shown, enabled control.</summary>
    public static void Tap(Component button)
    {
        // One frame after the press lets what it starts run before the caller checks.
        button.GetComponent<UIButton>().Press();
        EngineHost.Frame();
    }

    /// <summary>Team ids as the profile keeps them.</summary>
    public static string Team()
    {
        string ids = "";
        // A new UserProfileManager is used only to read the saved team. Each slot's id is followed
        // by ';', so two slots give "a;b;" and an empty team gives "".
        foreach (System.Collections.Generic.Dictionary<string, string> slot in new UserProfileManager().getSelectedArmy())
            ids += slot["id"] + ";";
        return ids;
    }

    public static ArmySelectControl TeamScreen()
    {
        // The index is static and shared by every screen, so it is reset here to keep an earlier
        // test's page from carrying over.
        ArmySelectControl.m_nCurrenIndex = 0; // as a fresh start has it
        GameObject panel = new GameObject("Army");
        // Inactive until every field is wired, so the screen's components start with them in
        // place.
        panel.SetActive(false);
        ArmySelectControl army = panel.AddComponent<ArmySelectControl>();
        army.m_objRoot = Scene.Kid(panel, "Root");
        Scene.Kid<UIButton>(army.m_objRoot, "StaticUI/num/current");
        // Each path in the spec is a node the screen finds under its template, and Template
        // describes the spec format.
        army.m_objArmySelectedButton = Template(panel, "ArmySelected", "Image/ArmyImage:B Image/ArmyImageShade:B Image/CVName:B Desc/name:S Desc/name/jieshao:T Desc/name/current:S Desc/name/max:S Desc/skill/skillname:S Desc/skill/jieshao:T Desc/Line2:G Desc/button:B Desc/button/GameObject:B Desc/ArmyFrame:B Desc/attack/num:S Desc/heal/num:S Desc/jieji:B");
        army.m_objArmyNoShow = Template(panel, "NoShow", "Image/ArmyImage:B Image/ArmyImageShade:B Image/CVName:B Desc/name:B Desc/Level:S Desc/button:B");
        // Five team slots, each with a "back/icon" renderer, and a delete button per slot.
        army.m_ObjSelectArmyArrPrefab = new GameObject[5];
        army.m_HideX = new UIButton[5];
        for (int i = 0; i < 5; i++)
        {
            army.m_ObjSelectArmyArrPrefab[i] = Scene.Kid(panel, "armyselectbutton" + i);
            Scene.Kid<MeshRenderer>(army.m_ObjSelectArmyArrPrefab[i], "back/icon");
            army.m_HideX[i] = Scene.Kid<UIButton>(panel, "del" + i);
        }
        army.LeftButton = Scene.Kid<UIButton>(panel, "Left");
        army.RightButton = Scene.Kid<UIButton>(panel, "Right");
        army.Delegate = Scene.Kid<PreparationControl>(panel, "Preparation");
        // A prefab with BzPeoControl and eight frames, registered under "bz".
        army.bzPrefab = new GameObject("bz", typeof(BzPeoControl), typeof(MeshRenderer));
        army.bzPrefab.GetComponent<BzPeoControl>().bzPics = Textures(8);
        EngineHost.RegisterPrefab("bz", army.bzPrefab);
        army.shaderType = Shader.Find("Light");
        army.beforeShaderType = Shader.Find("Normal");
        army.StepTexture = Textures(5);
        army.TeamTexture = Textures(4);
        army.FrameTexture = Textures(2);
        army.ArmyTexture = Textures(9);
        army.ArmySelectTexture = Textures(9);
        army.ArmyName = Textures(9);
        army.PageTexture = Textures(9);
        panel.SetActive(true);
        EngineHost.RunFor(1.5f); // the first card slides in
        return army;
    }

    /// <summary>
    /// Four slot icons and card i for skill ids[i] (mark i). A card is laid out as its prefab is:
    /// the equipped look, which StartEquipMsg changes for free and locked skills.
    /// </summary>
    public static SelectIcon SkillSlots(params string[] ids)
    {
        // Inactive while slots and cards are wired, and activated at the end.
        GameObject room = new GameObject("PreparationSkill");
        room.SetActive(false);
        SelectIcon slots = room.AddComponent<SelectIcon>();
        slots.m_none = new Texture2D(1, 1);
        // One texture per skill id, in the order of ids.
        slots.m_texture = Textures(ids.Length);
        slots.m_skillId = ids;
        // Four slots, each with a material that starts on m_none, a delete button, and a target t1
        // to t4.
        slots.m_material = new Material[4];
        slots.m_del = new UIButton[4];
        for (int i = 0; i < 4; i++)
        {
            slots.m_material[i] = new Material(Shader.Find("Normal")) { mainTexture = slots.m_none };
            slots.m_del[i] = Scene.Kid<UIButton>(room, "del" + i);
        }
        slots.target1 = Scene.Kid(room, "t1"); slots.target2 = Scene.Kid(room, "t2");
        slots.target3 = Scene.Kid(room, "t3"); slots.target4 = Scene.Kid(room, "t4");
        slots.shaderType = Shader.Find("Light");
        slots.beforeShaderType = Shader.Find("Normal");
        slots.bzPrefab = new GameObject("bzSkill", typeof(BzControl), typeof(MeshRenderer));
        slots.bzPrefab.GetComponent<BzControl>().bzPics = Textures(8);
        EngineHost.RegisterPrefab("bzSkill", slots.bzPrefab);
        // One card per id. m_index is the card's position as text, so card 2 gets mark "2".
        slots.m_equip = new SkillEquipMsg[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            GameObject card = Scene.Kid(room, "card" + i);
            SkillEquipMsg msg = slots.m_equip[i] = card.AddComponent<SkillEquipMsg>();
            msg.m_id = ids[i];
            msg.m_index = i.ToString();
            msg.m_select = slots;
            msg.m_icon = new Material(Shader.Find("Normal"));
            msg.m_SkillLevel = Scene.Kid(card, "level");
            msg.m_SkillParameter = Scene.Kid(card, "parameter");
            msg.m_BGBule = Scene.Kid(card, "blue");
            msg.m_BGPink = Scene.Kid(card, "pink");
            msg.m_Equipped = Scene.Kid(card, "equipped");
            msg.m_CannotEquip = Scene.Kid(card, "cannot");
            msg.m_CannotEquip.SetActive(false);
            msg.m_EquipButton = Scene.Kid<UIButton>(card, "equip");
            msg.m_EquipButton.gameObject.SetActive(false);
            msg.m_EquipedButton = Scene.Kid<UIButton>(msg.m_Equipped, "button");
            msg.SkillType = Scene.Kid<UIButton>(card, "type");
            msg.m_describe = Scene.Kid<TextMesh>(card, "describe");
            msg.m_name = Scene.Kid<TextMesh>(card, "name");
            msg.m_parameter = Scene.Kid<SpriteText>(card, "value");
            msg.m_lv = Scene.Kid<SpriteText>(card, "lv");
        }
        room.SetActive(true);
        // One frame so Start runs on the slots and cards before they are returned.
        EngineHost.Frame();
        return slots;
    }

    /// <summary>An inactive template under parent, with each "path:kind" node (B button, S text, T text mesh, G plain).</summary>
    static GameObject Template(GameObject parent, string name, string spec)
    {
        // Each spec item is "path:kind". B, S and T add a UIButton, SpriteText or TextMesh at that
        // path, and any other kind adds a plain child, so "Desc/name/jieshao:T" makes a TextMesh
        // there.
        GameObject t = Scene.Kid(parent, name);
        foreach (string item in spec.Split(' '))
        {
            string[] p = item.Split(':');
            if (p[1] == "B") Scene.Kid<UIButton>(t, p[0]);
            else if (p[1] == "S") Scene.Kid<SpriteText>(t, p[0]);
            else if (p[1] == "T") Scene.Kid<TextMesh>(t, p[0]);
            else Scene.Kid(t, p[0]);
        }
        // The template is left inactive once its nodes are added.
        t.SetActive(false);
        return t;
    }

    /// <summary>
    /// n separate one-pixel textures.
    /// </summary>
    static Texture2D[] Textures(int n)
    {
        Texture2D[] t = new Texture2D[n];
        for (int i = 0; i < n; i++) t[i] = new Texture2D(1, 1);
        return t;
    }
}
