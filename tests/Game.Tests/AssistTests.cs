/*
 * Drives the research screen's assist tab and the hub's unlock pop-ups through the game's own
 * components, with PlayerPrefs as the state each test sets up and then checks. AssistTab builds
 * five cards whose child paths match the ones Button and Text look up, enables the tab and runs a
 * frame. The tests then press buttons and compare card texts, saved level keys and the coin
 * balance. EnterHub adds a CheckController and lets a second pass so its pop-ups can appear, and
 * HubPieces closes each tip so the next one can show.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The assist units list (Initial) and the unlock pop-ups (CheckController).
/// </summary>
public class AssistTests
{
    /// <summary>
    /// Child paths of each card that carry a SpriteText; Text reads them by the same paths, so a
    /// path renamed here makes transform.Find return null and the test fail with a
    /// NullReferenceException.
    /// </summary>
    static readonly string[] spriteTexts = { "Name", "AttriAndLevel", "AttriAndLevel/Description", "AttriAndLevel/levelIcon",
        "AttriAndLevel/levelIcon/LevelVal", "AttriAndLevel/Attribute", "AttriAndLevel/Attribute/AttriVal", "BuyBtn/CoinVal", "UnLockDescription" };
    /// <summary>
    /// Child paths that carry a UIButton, looked up the same way by Button.
    /// </summary>
    static readonly string[] buttons = { "AttriAndLevel/Attribute/AttriIcon", "UnlockText", "BuyBtn", "UpGradeBtn", "Icon" };

    /// <summary>
    /// The research screen's assist tab: five unit cards, reached after AssistAttackController's
    /// slide sets clickAssistAttackText.
    /// </summary>
    static Initial AssistTab(int gameLevel, int coin)
    {
        HubPieces.Hub();
        PlayerPrefs.SetInt("gameLevel", gameLevel);
        PlayerPrefs.SetInt("coin", coin);
        GameObject root = new GameObject("SecondaryAttack");
        // The root stays inactive while it is filled, so Initial's Awake and OnEnable wait until
        // the card lists and the wiring are in place.
        root.SetActive(false);
        Initial initial = root.AddComponent<Initial>();
        initial.items = new List<GameObject>();
        initial.UnlockTexts = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            GameObject item = Scene.Kid<Transform>(root, "Item" + i).gameObject;
            foreach (string path in spriteTexts) Scene.Kid<SpriteText>(item, path);
            foreach (string path in buttons) Scene.Kid<UIButton>(item, path);
            initial.items.Add(item);
            // One unlock text per card, added in the same order as items, so index i of both lists
            // belongs to card i.
            initial.UnlockTexts.Add(Scene.Kid<MeshRenderer>(root, "UnlockText" + i).gameObject);
        }
        Scene.Wire(initial);
        // Hung under upGradeBtn only after Scene.Wire has run, since no line here assigns that
        // button itself.
        Scene.Kid<UIButton>(initial.upGradeBtn.gameObject, "TxtIcon");
        AssistAttackController.clickAssistAttackText = true;
        // Enabling the root starts Initial, and the one frame after it lets the card texts be
        // filled before the tests read them.
        root.SetActive(true);
        EngineHost.Frame();
        return initial;
    }

    static UIButton Button(Initial initial, int item, string name)
    {
        return initial.items[item].transform.Find(name).GetComponent<UIButton>();
    }

    static string Text(Initial initial, int item, string path)
    {
        return initial.items[item].transform.Find(path).GetComponent<SpriteText>().Text;
    }

    [Fact]
    public void BuyThenUpgradeASquirrel()
    {
        Initial initial = AssistTab(12, 5000);
        Assert.Equal("松鼠", Text(initial, 1, "Name"));
        Assert.Equal("1000", Text(initial, 1, "BuyBtn/CoinVal"));

        // Coins go from 5000 to 5000 - 1000 = 4000, and the card shows level 1 with attribute 30.
        Button(initial, 1, "BuyBtn").Press();
        Assert.Equal(1, PlayerPrefs.GetInt("Forrest2_lvl"));
        Assert.Equal("30", Text(initial, 1, "AttriAndLevel/Attribute/AttriVal"));
        Assert.Equal(4000, PlayerPrefs.GetInt("coin"));

        Button(initial, 1, "UpGradeBtn").Press();
        // One simulated second passes before the next-level attribute is read from
        // upGradeNextAttri.
        EngineHost.RunFor(1f);
        Assert.Equal("35", initial.upGradeNextAttri.Text);
        initial.upGradeBtn.Press();
        Assert.Equal(2, PlayerPrefs.GetInt("Forrest2_lvl"));
        // The 400-coin upgrade leaves 4000 - 400 = 3600 and lifts the saved level from 1 to 2.
        Assert.Equal(4000 - 400, PlayerPrefs.GetInt("coin"));
        Assert.Equal("2", Text(initial, 1, "AttriAndLevel/levelIcon/LevelVal"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TooFewCoinsOpensTheTipAndBuysNothing()
    {
        // 1999 coins are too few for this card, so the press only opens the coin tip and leaves
        // both the coins and the level key untouched.
        Initial initial = AssistTab(12, 1999);
        Button(initial, 2, "BuyBtn").Press();
        Assert.True(HubPieces.Shown("CoinTipsText"));
        Assert.False(PlayerPrefs.HasKey("Forrest3_lvl"));
        Assert.Equal(1999, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void TheBoughtSkillSlotShowsAsTheFourthSlot()
    {
        Initial initial = AssistTab(12, 3000);
        Button(initial, 4, "BuyBtn").Press();
        Assert.Equal(1, PlayerPrefs.GetInt("Forrest6_lvl"));

        GameObject panel = new GameObject("Selected");
        panel.SetActive(false);
        SelectedCount count = Scene.Wire(panel.AddComponent<SelectedCount>());
        // Four materials and no equipped skill ids; after one frame the panel must have turned on
        // m_lastSelected for the slot bought above.
        count.m_material = new[] { new Material(Shader.Find("a")), new Material(Shader.Find("a")), new Material(Shader.Find("a")), new Material(Shader.Find("a")) };
        count.m_skillId = new string[0];
        panel.SetActive(true);
        EngineHost.Frame();
        Assert.True(count.m_lastSelected.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    static CheckController EnterHub()
    {
        CheckController check = new GameObject("CheckController").AddComponent<CheckController>();
        // One simulated second gives CheckController time to show its first pop-up.
        EngineHost.RunFor(1f);
        return check;
    }

    [Fact]
    public void ReachingLevelFourShowsItsUnlocksOnceEach()
    {
        HubPieces.Hub();
        PlayerPrefs.SetInt("gameLevel", 4);
        EnterHub();
        Assert.True(HubPieces.Shown("MeiZiUnLockText"));
        foreach (string next in new[] { "SkillAlreadyText", "SecondaryAttackText" })
        {
            // Each later pop-up shows only after the previous one is closed and another second has
            // passed.
            HubPieces.CloseTips();
            EngineHost.RunFor(1f);
            Assert.True(HubPieces.Shown(next));
        }
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("MeiZiUnlockTips1000006"),
            PlayerPrefs.GetInt("SkillUnlockTips90003"), PlayerPrefs.GetInt("SecondaryAttackTipsForrest2_lvl") });
        HubPieces.CloseTips();
        Object.Destroy(GameObject.Find("CheckController"));

        // The 1 saved under each unlock key makes a second entry show none of the three pop-ups.
        EnterHub();
        Assert.False(HubPieces.Shown("MeiZiUnLockText") || HubPieces.Shown("SkillAlreadyText") || HubPieces.Shown("SecondaryAttackText"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
