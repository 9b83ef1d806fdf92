/*
 * Drives the research screen's heroine card and upgrade panel through their public methods, then
 * checks coins, material counts and the saved heroine record. Research builds the screen under an
 * inactive root, gives the cards and material slots the children the controls look up, and then
 * activates it. Open selects Lianou and waits for the panel to fill. Each test then calls a step
 * method and its confirm, and reads PlayerPrefs, where a heroine is stored as apostrophe-separated
 * fields after her id.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The research tab's heroine list (ChooseControl) and her upgrade view (MeiZiUpControl).</summary>
public class HeroineUpgradeTests
{
    /// <summary>Lianou (1000003) unlocked at game level 3, 1000 coins; the screen as the scene wires it.</summary>
    static MeiZiUpControl Research(out ChooseControl choose)
    {
        ResearchScene.Hub();
        PlayerPrefs.SetInt("gameLevel", 3);
        PlayerPrefs.SetInt("coin", 1000);
        GameObject root = new GameObject("Research");
        // Components added under the inactive root do not run Awake or Start until the
        // SetActive(true) below, so the fields assigned in between are already in place when they
        // do.
        root.SetActive(false);
        choose = Scene.Wire(Scene.Kid(root, "MeiZiChooseControl").AddComponent<ChooseControl>());
        foreach (FieldInfo f in typeof(ChooseControl).GetFields())
        {
            // Every public UIButton field except lurenjia gets the sprite texts and blank children
            // that a card is read through.
            if (f.FieldType != typeof(UIButton) || f.Name == "lurenjia") continue;
            GameObject card = ((UIButton)f.GetValue(choose)).gameObject;
            foreach (string path in new[] { "tagName/Order", "tagName/Grade", "unlockTime" })
                Scene.Kid<SpriteText>(card, path);
            foreach (string path in new[] { "tagName/goColour", "tagName/haveJoin", "lockMeiZiName" })
                Scene.Kid(card, path);
        }
        MeiZiUpControl up = Scene.Kid(root, "MeiZiUpControl").AddComponent<MeiZiUpControl>();
        up.whiteArr = new[] { 1, 20 };
        up.greenArr = new[] { 20, 25 };
        up.whiteMatArr = new[] { 30001001, 30001002, 30001003 };
        up.greenMatArr = new[] { 30002001, 30002002, 30002003 };
        Scene.Wire(up);
        foreach (GameObject mat in new[] { up.mat1, up.mat2, up.mat3 })
        {
            Scene.Kid(mat, "mater/ico");
            Scene.Kid(mat, "Bg");
            Scene.Kid<SpriteText>(mat, "mater/numBg/num");
        }
        for (int i = 1; i <= 4; i++)
            Scene.Kid<SpriteText>(up.showMatFromPanel, "PsTag/AllTiShiText/text" + i);
        root.SetActive(true);
        EngineHost.Frame();
        return up;
    }

    static void Open(ChooseControl choose, MeiZiUpControl up)
    {
        choose.lianou.Press();
        // The grade label stays empty until the panel has loaded her data. On timeout, the failure
        // message lists any exceptions logged during those frames.
        Assert.True(EngineHost.RunUntil(() => up.gradeLabel.Text != "", 60), string.Join("\n", EngineHost.Exceptions));
    }

    static string Saved(string key) { return PlayerPrefs.GetString(key); }

    [Fact]
    public void UpgradeTakesCoinsAndMaterialsRaisesTheGradeAndIsRefusedWithoutCoins()
    {
        MeiZiUpControl up = Research(out ChooseControl choose);
        MaterialControl.instance.AddData(30001001, 5);
        Assert.Equal("LV.1", choose.lianou.transform.Find("tagName/Grade").GetComponent<SpriteText>().Text);
        Open(choose, up);
        Assert.Equal(new[] { "LV.1/20", "20", "100", "100" }, new[] { up.gradeLabel.Text, up.attackLabel.Text, up.bloodLabel.Text, up.rCostLabel.Text });

        up.DoMeiZiR();
        EngineHost.RunFor(1);
        Assert.Equal("110", up.afterBloodLabel.Text);
        up.Sure();
        Assert.Equal(900, PlayerPrefs.GetInt("coin"));
        // Her record goes from level 1 to 2, with blood 100 to 110 and attack 20 to 22. The
        // upgrade uses 2 of the 5 materials added above, leaving 3, and costs the 100 coins that
        // rCostLabel showed.
        Assert.Contains("1000003'2'0'110'22", Saved("MeiZiDate"));
        Assert.Contains("30001001'3", Saved("Material"));
        Assert.Equal("LV.2/20", up.gradeLabel.Text);
        Assert.Equal("LV.2", choose.lianou.transform.Find("tagName/Grade").GetComponent<SpriteText>().Text);
        EngineHost.RunFor(4);

        // 50 coins is below the 100 price, so Sure refuses with the coin tip and leaves the coins
        // and the level-2 record unchanged.
        PlayerPrefs.SetInt("coin", 50);
        up.Sure();
        Assert.Equal("CoinTipsText", ResearchScene.Tip());
        Assert.Equal(50, PlayerPrefs.GetInt("coin"));
        Assert.Contains("1000003'2'0'", Saved("MeiZiDate"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RankUpAtTheCapTakesHerStepMaterialAndCoinsAndRaisesTheCap()
    {
        MeiZiUpControl up = Research(out ChooseControl choose);
        // Sets her record to level 20, the top of whiteArr, with the second field at 0, so the
        // panel offers the rank-up button instead of a level-up.
        GetMeiziData._instance.m_hasMeiZiDateTabel["1000003"] = "20'0'290'58";
        MaterialControl.instance.AddData(31001000, 1);
        Open(choose, up);
        Assert.True(up.doAdvBtn.activeSelf);
        Assert.Equal("100", up.advCostLabel.Text);

        up.DoMeiZiAdv();
        EngineHost.RunFor(1.5f);
        up.SureDoAdv();
        Assert.Equal(900, PlayerPrefs.GetInt("coin"));
        Assert.Contains("31001000'0", Saved("Material"));
        // The second field goes from 0 to 1 and the cap moves from 20 to 25, the top of greenArr,
        // while level, blood and attack stay put. The one step material is used up.
        Assert.Contains("1000003'20'1'290'58", Saved("MeiZiDate"));
        Assert.Equal("LV.20/25", up.gradeLabel.Text);
        EngineHost.RunFor(4);
        Assert.Empty(EngineHost.Exceptions);
    }
}
