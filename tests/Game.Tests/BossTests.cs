/*
 * Builds the boss-selection screen by hand and checks that a boss can be challenged only while it
 * has tries left. Build lays out the easy and hard tabs, one list entry per id in the boss list,
 * and the boss reward panel, then returns that panel. OpenBoss opens the scene with Build and
 * presses one entry in the easy list. The tests then press start and check IceCream, the boss's
 * Chance key, gameID and the loaded scene.
 */
using UnityEngine;
using Xunit;
using static Battleground;

/// <summary>The boss lists and a boss challenge.</summary>
public class BossTests
{
    /// <summary>The easy and hard lists (one entry per boss: "ID" text and "BG" button) and the boss panel.</summary>
    static BossLevelMaterialsController Build(SelectController sel)
    {
        GameObject tabs = Obj("Tabs", sel.gameObject);
        sel.easyBtn = Btn("Easy", Obj("EasyTab", tabs));
        sel.hardBtn = Btn("Hard", Obj("HardTab", tabs));
        Obj("Icon", sel.easyBtn.gameObject);
        Obj("Icon", sel.hardBtn.gameObject);
        sel.bossLevel = Obj("BossLevel", sel.gameObject);
        sel.easyObj = Obj("EasyList", sel.bossLevel);
        sel.hardObj = Obj("HardList", sel.bossLevel);
        foreach (int id in ConfigData.ConfigDataID.bossList)
        {
            // Ids below 2002005 go to the easy list and the rest to the hard list; OpenBoss
            // searches only the easy list, so it needs an id below 2002005.
            GameObject entry = Obj(id.ToString(), id < 2002005 ? sel.easyObj : sel.hardObj);
            Text("ID", entry, id.ToString());
            Btn("BG", entry);
        }
        sel.typeTrans = Obj("Type", sel.gameObject).transform;
        // The reward panel's root starts inactive and comes up only after an entry is pressed.
        sel.bossLevelMaterial = Obj("BossLevelMaterial", null, false);
        BossLevelMaterialsController panel = Obj("Controller", sel.bossLevelMaterial).AddComponent<BossLevelMaterialsController>();
        panel.easyMaterial = Rewards("EasyMaterial", panel.gameObject, 3);
        panel.hardMaterial = Rewards("HardMaterial", panel.gameObject, 3);
        panel.bossLevel = sel.bossLevel;
        panel.bossLevelMaterial = sel.bossLevelMaterial;
        Scene.Wire(panel);
        return panel;
    }

    static BossLevelMaterialsController OpenBoss(int id)
    {
        BossLevelMaterialsController panel = null;
        SelectController sel = null;
        Open(() => panel = Build(sel = Obj("Galaxy").AddComponent<SelectController>()));
        // An entry is found by its id name and its BG button pressed; Door is called before the
        // panel is returned for checks.
        sel.easyObj.transform.Find(id + "/BG").GetComponent<UIButton>().Press();
        Door();
        return panel;
    }

    [Fact]
    public void BossChallengeTakesATryAndStaminaAndGoesToBattle()
    {
        NewProfile();
        PlayerPrefs.SetInt("IceCream", 30);
        // Boss 2002002 should show its name, an icon texture, enemy strength 500 and 3 tries.
        BossLevelMaterialsController panel = OpenBoss(2002002);
        Assert.Equal("Stone Boss", panel.bossName.Text);
        Assert.NotNull(panel.bossIcon.renderer.material.mainTexture);
        Assert.Equal("500", panel.enemyStrengthValue.Text);
        Assert.Equal("3", panel.chance.Text);

        // Starting costs 10 IceCream (30 to 20) and one try (3 to 2), stores the boss as gameID
        // and loads the loading scene on its way to Mini_Game.
        panel.startFightBtn.Press();
        EngineHost.Frame();
        Assert.Equal(20, PlayerPrefs.GetInt("IceCream"));
        Assert.Equal(2, PlayerPrefs.GetInt("2002002_Chance"));
        Assert.Equal("2002002", PlayerPrefs.GetString("gameID"));
        Assert.Equal("Mini_Game", GameObject.Find("LvlManager").GetComponent<LoadingManager>().GetSceneId());
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BossChallengeIsRefusedWithNoTriesLeft()
    {
        NewProfile();
        PlayerPrefs.SetInt("IceCream", 30);
        // With the boss's Chance key at 0 the panel shows 0 tries and the start press is refused:
        // IceCream stays at 30 and the scene stays FD_ChooseLevel.
        PlayerPrefs.SetInt("2002001_Chance", 0);
        BossLevelMaterialsController panel = OpenBoss(2002001);
        Assert.Equal("0", panel.chance.Text);

        panel.startFightBtn.Press();
        EngineHost.Frame();
        Assert.Equal(30, PlayerPrefs.GetInt("IceCream"));
        Assert.Equal("FD_ChooseLevel", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }
}
