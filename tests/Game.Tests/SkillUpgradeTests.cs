/*
 * Builds the research screen's skill tab by hand, presses a card's upgrade button and then the
 * window's confirm button, and checks the coins, the saved PlayerSkiLevel string and the reloaded
 * SkillList. SkillTab builds everything under an inactive root, activates it last and runs one
 * frame, so the scripts start with their fields and children already in place. Every card opens
 * the same upgrade window, and confirm acts through the one ResearchControl.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Upgrading the hero's skills on the research screen.</summary>
public class SkillUpgradeTests
{
    /// <summary>
    /// Computed once for the class. The first six ids name the cards, so card i is the skill at
    /// skillIds[i].
    /// </summary>
    static readonly int[] skillIds = PreparationSceneController.ReturnSkill();

    /// <summary>
    /// The research screen's skill tab: six cards under "Skills" named by their level-1 skill ids,
    /// each with its upgrade button on SkillUpgrade, and the upgrade window whose confirm button
    /// runs ResearchControl.UpgradePlayerSkill. The gold label shows the saved coins.
    /// </summary>
    static ResearchControl SkillTab(int coin, out UIButton confirm)
    {
        HubPieces.Hub();
        PlayerPrefs.SetInt("gameLevel", 12);
        PlayerPrefs.SetInt("coin", coin);
        GameObject root = new GameObject("PlayerSkillUp");
        // Kept inactive while it is built, so nothing under it starts before the fields below are
        // set.
        root.SetActive(false);
        ResearchControl research = Scene.Wire(root.AddComponent<ResearchControl>());
        GameObject window = research.upgradeWindow.gameObject;
        foreach (string path in new[] { "SkillLv/Current", "SkillLv/After", "SkillATK/Current", "SkillATK/After", "SkillCD/lab", "ExpenditureBG/lab" })
            Scene.Kid<SpriteText>(window, path);
        Scene.Kid<MeshRenderer>(window, "SkillATK/SkillType");
        Scene.Kid<MeshRenderer>(window, "SkillIcon");
        // Points expenditure at the cost label inside the upgrade window, so the cost the tests
        // read is the one that window shows.
        research.expenditure = window.transform.Find("ExpenditureBG/lab").GetComponent<SpriteText>();
        confirm = Scene.Kid<UIButton>(window, "OK");
        confirm.scriptWithMethodToInvoke = research;
        confirm.methodToInvoke = "UpgradePlayerSkill";
        research.gold.Text = coin.ToString();
        // Starts empty, and the loop adds one NotYetOpen marker per card, in card order.
        research.NotYetOpens = new List<GameObject>();
        GameObject[] cards = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject card = Scene.Kid<MeshRenderer>(research.skills.gameObject, skillIds[i].ToString()).gameObject;
            GameObject substance = Scene.Kid<Transform>(card, "Substance").gameObject;
            foreach (string path in new[] { "SkillName/Name", "Describe" }) Scene.Kid<TextMesh>(substance, path);
            foreach (string path in new[] { "SkillATK/ATK", "SkillLv/Current" }) Scene.Kid<SpriteText>(substance, path);
            foreach (string path in new[] { "SkillATK/SkillType", "SkillPic", "NotYetOpen" }) Scene.Kid<MeshRenderer>(substance, path);
            // Each card's SkillUpgrade shares the research window, root and backdrop, so any card
            // opens the same window that confirm acts on.
            SkillUpgrade upgrade = substance.AddComponent<SkillUpgrade>();
            upgrade.upgradeWindow = research.upgradeWindow;
            upgrade.researchControl = root;
            upgrade.dialogBG = research.dialogBG;
            UIButton button = Scene.Kid<UIButton>(substance, "UpgradeButton");
            button.scriptWithMethodToInvoke = upgrade;
            button.methodToInvoke = "ShowUpgradeWindow";
            research.NotYetOpens.Add(substance.transform.Find("NotYetOpen").gameObject);
            cards[i] = card;
        }
        research.skill1 = cards[0]; research.skill2 = cards[1]; research.skill3 = cards[2];
        research.skill4 = cards[3]; research.skill5 = cards[4]; research.skill6 = cards[5];
        root.AddComponent<SkillEmphasisInit>().skills = research.skills;
        root.SetActive(true);
        // One frame lets the activated scripts run their start-up code before the test presses
        // anything.
        EngineHost.Frame();
        return research;
    }

    static void PressUpgrade(ResearchControl research, int card)
    {
        // The card index is the child order under skills, which follows the creation loop.
        // RunFor(1) gives the window time to open.
        research.skills.GetChild(card).Find("Substance/UpgradeButton").GetComponent<UIButton>().Press();
        EngineHost.RunFor(1f);
    }

    [Fact]
    public void UpgradeTakesTheCoinsSavesTheLevelAndRefusesWhatCannotBePaid()
    {
        UIButton confirm;
        ResearchControl research = SkillTab(250, out confirm);
        PressUpgrade(research, 0);
        // Starting from 250 coins, the first upgrade costs 100 and leaves 150. The skill is then
        // saved under its level-2 id with level 2.
        Assert.Equal("100", research.expenditure.Text);
        confirm.Press();
        Assert.Equal(150, PlayerPrefs.GetInt("coin"));
        Assert.StartsWith("90002002,2|90003001,1", PlayerPrefs.GetString("PlayerSkiLevel"));

        PressUpgrade(research, 0);
        // The next level costs 200, which is more than the 150 left, so confirm shows the coin tip
        // and takes nothing.
        Assert.Equal("200", research.expenditure.Text);
        confirm.Press();
        Assert.True(HubPieces.Shown("CoinTipsText"));
        Assert.Equal(150, PlayerPrefs.GetInt("coin"));

        // Reloading from the saved prefs shows that the level was kept, keyed by 90002.
        UserFile.LoadAllResource();
        Assert.Equal(2, UserFile.Instance.SkillList[90002]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AtMaxLevelTheUpgradeIsGone()
    {
        UIButton confirm;
        ResearchControl research = SkillTab(1000, out confirm);
        for (int i = 0; i < 2; i++)
        {
            PressUpgrade(research, 0);
            confirm.Press();
        }
        // 1000 - 100 - 200 = 700. At level 3 the card's upgrade button is hidden.
        Assert.Equal(700, PlayerPrefs.GetInt("coin"));
        Assert.False(research.skills.GetChild(0).Find("Substance/UpgradeButton").gameObject.activeSelf);
        Assert.StartsWith("90002003,3|", PlayerPrefs.GetString("PlayerSkiLevel"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheOlderSkillScreenFillsEveryCardWhenADescriptionIsShort()
    {
        HubPieces.Hub();
        // A short description from the table, used to check that it is shown unchanged.
        UserFile.Instance.m_hasSkillDicContent["Description"]["90002001"] = "Burns.";
        GameObject root = new GameObject("ResearchControl");
        root.SetActive(false);
        SkillEmphasisInitItem items = root.AddComponent<SkillEmphasisInitItem>();
        items.scroll = Scene.Kid(root, "Scroll").transform;
        for (int i = 1; i <= 6; i++)
        {
            // The older screen's cards are ItemBG1 to ItemBG6, each with its labels under
            // Substance.
            GameObject substance = Scene.Kid(items.scroll.gameObject, "ItemBG" + i + "/Substance");
            foreach (string path in new[] { "SkillName/Name", "SkillATK/ATK", "SkillLv/Current", "Name" }) Scene.Kid<TextMesh>(substance, path);
            Scene.Kid<MeshRenderer>(substance, "SkillATK/SkillType");
        }
        root.SetActive(true);
        EngineHost.Frame();
        Assert.Equal("Burns.", items.scroll.Find("ItemBG1/Substance/Name").GetComponent<TextMesh>().text);
        // Card 6 shows its table text with a line break in it.
        Assert.Equal("Makes all \nfriends invincible.", items.scroll.Find("ItemBG6/Substance/Name").GetComponent<TextMesh>().text);
        Assert.Empty(EngineHost.Exceptions);
    }
}
