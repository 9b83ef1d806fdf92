/*
 * Tests the research screen where the hero's mask and staff are upgraded and advanced. Screen
 * builds both equipment cards on one hub and points the upgrade panel and the advance panel at the
 * same card fields, so a change made through either panel shows on the card. It seeds 1000 coins
 * and the staff level, then activates the root so every component starts together. Open presses a
 * card and waits for its panel to scale in. The tests then press upgrade or advance and check
 * level, rank, coins and material counts in PlayerPrefs, or the tip shown on a refusal.
 */
using System.Collections.Generic;
using EnumController;
using UnityEngine;
using Xunit;

/// <summary>The hero's mask and staff cards, the upgrade panel and the advance panel.</summary>
public class EquipmentUpgradeTests
{
    /// <summary>The two cards, each with its open button, over the shared upgrade and advance panels.</summary>
    static Dictionary<EquipmentType, UpGradeAndAdvancedBtnController> Screen(out UpGradeController up, out AdvancedController adv, out InitialCommonController common, int staffLevel = 1)
    {
        GameObject root = ResearchScene.Hub();
        PlayerPrefs.SetInt("coin", 1000);
        PlayerPrefs.SetInt("staffLevel", staffLevel);
        // The root stays inactive while components are added and fields are set, so their start-up
        // runs only after all wiring, on SetActive(true) and the frame that follows.
        root.SetActive(false);
        common = Scene.Wire(Scene.Kid(root, "controller").AddComponent<InitialCommonController>());
        GameObject upPanel = Scene.Kid(root, "UpGradePanel"), advPanel = Scene.Kid(root, "AdvancedPanel");
        // Both panels start hidden; pressing a card opens one of them.
        upPanel.SetActive(false);
        advPanel.SetActive(false);
        up = upPanel.AddComponent<UpGradeController>();
        adv = advPanel.AddComponent<AdvancedController>();
        UIButton background = Scene.Kid<UIButton>(root, "Background");
        var open = new Dictionary<EquipmentType, UpGradeAndAdvancedBtnController>();
        foreach (EquipmentType type in new[] { EquipmentType.Mask, EquipmentType.Staff })
        {
            GameObject card = Scene.Kid(root, type + "StartUpGrade");
            InitialEquipmentController item = card.AddComponent<InitialEquipmentController>();
            item.equipmentType = type;
            // The card's existing UIButton is reused, and one is added only when there is none.
            item.btn = card.GetComponent<UIButton>() ?? card.AddComponent<UIButton>();
            // The card is wired before its button, counter and upgrade and advance buttons are
            // copied into btn and both panels below.
            Scene.Wire(item);
            UpGradeAndAdvancedBtnController btn = card.AddComponent<UpGradeAndAdvancedBtnController>();
            btn.equipment = type;
            btn.upGradePanel = upPanel;
            btn.advancedPanel = advPanel;
            btn.UpGradeOrAdvanced = item.upGradeOrAdvanced;
            btn.btnUpGrade = item.btn;
            btn.upAdvancedBtn = item.upAdvancedBtn;
            btn.upGradeBtn = item.upGradeBtn;
            btn.Background = background;
            open[type] = btn;
            if (type == EquipmentType.Mask)
            {
                // Both panels share the mask card's button, counter and buttons; the advance panel
                // also gets the card's coin, level and rank displays.
                up.maskStartUpGrade = adv.maskStartAdvanced = item.btn;
                up.maskUpGradeOrAdvanced = adv.maskUpGradeOrAdvanced = item.upGradeOrAdvanced;
                up.maskUpGradeBtn = adv.maskUpGradeBtn = item.upGradeBtn;
                up.maskUpAdvancedBtn = adv.maskUpAdvancedBtn = item.upAdvancedBtn;
                adv.maskAdvancedCoin = item.coin;
                adv.maskLevel = item.level;
                adv.maskRankIcon = item.rankIcon;
                adv.maskRankNum = item.rankNum;
            }
            else
            {
                // The staff branch mirrors the mask branch, using the advance panel's staff field
                // names as they stand.
                up.staffStartUpGrade = adv.staffStartUpGrade = item.btn;
                up.staffUpGradeOrAdvanced = adv.staffUpGradeOrAdvanced = item.upGradeOrAdvanced;
                up.staffUpGradeBtn = adv.staffUpGradeBtn = item.upGradeBtn;
                up.staffUpAdvancedBtn = adv.staffUpAdvancedBtn = item.upAdvancedBtn;
                adv.staffUpGradeCoin = item.coin;
                adv.staffLevel = item.level;
                adv.staffRankIcon = item.rankIcon;
                adv.staffRankNum = item.rankNum;
            }
        }
        up.controller = common.gameObject;
        up.materialIcon = new List<UIButton>();
        up.totalMaterialNum = new List<SpriteText>();
        // Three material icons, each with an Icon Background child, and three count texts; the
        // tests read them by index 0 to 2.
        for (int i = 1; i <= 3; i++)
        {
            up.materialIcon.Add(Scene.Kid<UIButton>(upPanel, "materialIcon" + i));
            Scene.Kid(up.materialIcon[i - 1].gameObject, "Icon Background");
            up.totalMaterialNum.Add(Scene.Kid<SpriteText>(upPanel, "num" + i));
        }
        Scene.Wire(up);
        Scene.Wire(adv);
        // The advance panel's material icon gets its background child only after Wire has set that
        // icon.
        Scene.Kid(adv.materialIcon.gameObject, "Icon Background");
        root.SetActive(true);
        EngineHost.Frame();
        return open;
    }

    /// <summary>Presses the card's button and lets the panel scale in.</summary>
    static void Open(UpGradeAndAdvancedBtnController card)
    {
        card.btnUpGrade.Press();
        // One second lets the panel finish scaling in before its buttons are pressed.
        EngineHost.RunFor(1);
    }

    [Fact]
    public void MaskUpgradeSpendsCoinsAndWhiteMaterialsAndIsRefusedWithoutMaterials()
    {
        var open = Screen(out UpGradeController up, out AdvancedController adv, out InitialCommonController common);
        // Three of each white stone; upgrading from level 1 needs 2, 1 and 1 of them and 50 coins.
        foreach (int id in new[] { 30001001, 30001002, 30001003 }) MaterialControl.instance.AddData(id, 3);
        InitialEquipmentController mask = open[EquipmentType.Mask].GetComponent<InitialEquipmentController>();
        // The card shows level over cap, and level 1 gives 100 blood.
        Assert.Equal("lv.1/20", mask.level.Text);
        Assert.Equal("100", common.bloodVal.Text);

        Open(open[EquipmentType.Mask]);
        Assert.Equal(new[] { "50", "2", "1", "1" }, new[] { up.needGoldNum.Text, up.totalMaterialNum[0].Text, up.totalMaterialNum[1].Text, up.totalMaterialNum[2].Text });
        // The upgrade raises the mask from level 1 to 2, takes coins from 1000 to 950 and 30001001
        // from 3 to 1, and raises blood from 100 to 110.
        up.upGradeBtn.Press();
        Assert.Equal(2, PlayerPrefs.GetInt("maskLevel"));
        Assert.Equal(950, PlayerPrefs.GetInt("coin"));
        Assert.Contains("30001001'1", PlayerPrefs.GetString("Material"));
        Assert.Equal("lv.2/20", mask.level.Text);
        Assert.Equal("110", common.bloodVal.Text);
        // Four seconds let the upgrade play out before the panel is opened again.
        EngineHost.RunFor(4);

        // Only 1 of 30001001 is left, below the 2 needed, so the material tip shows and level and
        // coins stay at 2 and 950.
        Open(open[EquipmentType.Mask]);
        up.upGradeBtn.Press();
        Assert.Equal("MaterialTipsText", ResearchScene.Tip());
        Assert.Equal(2, PlayerPrefs.GetInt("maskLevel"));
        Assert.Equal(950, PlayerPrefs.GetInt("coin"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StaffAdvanceAtTheBandTopSpendsTheStepCoinsAndMaterialAndRaisesTheCap()
    {
        // Staff level 20 is the top of the first band, where the card reaches its cap of 20.
        var open = Screen(out UpGradeController up, out AdvancedController adv, out InitialCommonController common, 20);
        // One 31001009 is the material the advance uses.
        MaterialControl.instance.AddData(31001009, 1);
        InitialEquipmentController staff = open[EquipmentType.Staff].GetComponent<InitialEquipmentController>();
        // The card's counter shows 0 before any advance.
        Assert.Equal("0", staff.upGradeOrAdvanced.Text);

        // At the band top the card opens the advance panel instead of the upgrade panel.
        Open(open[EquipmentType.Staff]);
        Assert.True(adv.gameObject.activeSelf);
        // Advancing sets staffRank to 25, which raises the cap to lv.20/25, uses the single
        // 31001009, costs 100 coins and raises the counter to 1.
        adv.UpAdvancedBtn.Press();
        Assert.Equal(25, PlayerPrefs.GetInt("staffRank"));
        Assert.Contains("31001009'0", PlayerPrefs.GetString("Material"));
        Assert.Equal(900, PlayerPrefs.GetInt("coin"));
        Assert.Equal("lv.20/25", staff.level.Text);
        Assert.Equal("1", staff.upGradeOrAdvanced.Text);
        EngineHost.RunFor(4);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AStaffPastItsFirstAdvanceNeedsTheGreenAmountsOfMaterialsNotYetOwned()
    {
        var open = Screen(out UpGradeController up, out AdvancedController adv, out InitialCommonController common, 20);
        PlayerPrefs.SetInt("staffRank", 25); // advanced once: level 20 of 25
        // ItemInitial is called again so the card reads the rank set after Screen had already
        // built it.
        open[EquipmentType.Staff].GetComponent<InitialEquipmentController>().ItemInitial(EquipmentType.Staff);
        // Green material amounts for entry 1000002 are patched; the test expects 41, 40 and 40
        // needed, with the first shown in red because none are held.
        UserFile.Instance.m_hasRoleDicContent["GreenUpUseMatBase"]["1000002"] = "3;2;2";
        UserFile.Instance.m_hasRoleDicContent["GreenUpUseMatCorrect"]["1000002"] = "2;2;2";

        Open(open[EquipmentType.Staff]);
        Assert.Equal(new[] { "41", "40", "40" }, new[] { up.totalMaterialNum[0].Text, up.totalMaterialNum[1].Text, up.totalMaterialNum[2].Text });
        Assert.Equal(Color.red, up.totalMaterialNum[0].Color);
        // Pressing upgrade without those materials shows the material tip.
        up.upGradeBtn.Press();
        Assert.Equal("MaterialTipsText", ResearchScene.Tip());
        Assert.Empty(EngineHost.Exceptions);
    }
}
