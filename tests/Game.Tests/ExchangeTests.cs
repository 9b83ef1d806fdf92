/*
 * Tests the material exchange panel, where five of a source material become one of the next tier,
 * in amounts that step by five. Exchange builds the panel inactive, lists three white stones and
 * one green stone for normal trades and one star shard for advanced trades, and gives the player
 * the requested materials. It then activates the panel and runs a frame. Pick presses the first
 * slot and returns the amount text; AddBtn raises the amount and DoEx trades. The tests check the
 * Material value in PlayerPrefs, the in-memory material table and the tip text, including refusals
 * for too few sources, a full store, a zero yield and an unknown result.
 */
using UnityEngine;
using Xunit;

/// <summary>The welfare tab's material exchange (ExControl).</summary>
public class ExchangeTests
{
    /// <summary>
    /// The exchange panel listing white stones 1-3 and green stone 1 (advanced: star shard 0), as
    /// the scene wires it; the player holds the given material id, count pairs.
    /// </summary>
    static ExControl Exchange(params int[] held)
    {
        ResearchScene.Hub();
        Scene.Kid(GameObject.Find("AnimationController"), "Background");
        // held is read as id, count pairs, so it needs an even length.
        for (int i = 0; i < held.Length; i += 2)
            MaterialControl.instance.AddData(held[i], held[i + 1]);
        GameObject root = new GameObject("ExPanel");
        root.SetActive(false);
        ExControl ex = root.AddComponent<ExControl>();
        root.AddComponent<ExchangeMaterController>();
        // The four normal ids fill slots mater1 to mater4 in order; both blue lists are left
        // empty.
        ex.rArray = new[] { 30001001, 30001002, 30001003, 30002001 };
        ex.advArray = new[] { 31001000 };
        ex.blueArr = ex.buleRarr = new int[0];
        for (int i = 1; i <= 4; i++)
        {
            GameObject mater = Scene.Kid(root, "mater" + i);
            Scene.Kid<RecordId>(mater, "mater");
            Scene.Kid(mater, "mater/MaterBg");
            Scene.Kid<SpriteText>(mater, "mater/numBg/num");
            // The materBtn1 to materBtn4 fields are found by name through reflection, so they must
            // stay public and keep those names.
            typeof(ExControl).GetField("materBtn" + i).SetValue(ex, Scene.Kid<UIButton>(mater, "mater/ico" + i));
        }
        ex.leftPrefab = Tagged(root, "leftPrefab", "LeftItemMater");
        Tagged(ex.leftPrefab, "materIco", "materIco");
        Tagged(ex.leftPrefab, "MaterBg", "MaterBg");
        Tagged(ex.leftPrefab, "num", "leftMaterNum").AddComponent<SpriteText>();
        ex.rightPrefab = Tagged(root, "rightPrefab", "RightItemMater");
        Scene.Kid<SpriteText>(ex.rightPrefab, "mater/numBg/num");
        Tagged(ex.rightPrefab, "materIcoR", "materIcoR");
        Tagged(ex.rightPrefab, "MaterBgR", "MaterBgR");
        ex.YellowBz = Prefab("YellowBz").AddComponent<YellowBzControl>().gameObject;
        ex.YellowBz.GetComponent<YellowBzControl>().bzPics = new Texture[7];
        ex.starPrefab = Prefab("Star");
        ex.getPrefab = Prefab("Get");
        // TiShi and grayMat are used only after Wire, which sets them; each then gets the child
        // that the tests and the panel read.
        Scene.Wire(ex);
        Scene.Kid<SpriteText>(ex.TiShi, "Text");
        Scene.Kid(ex.grayMat, "matBg/getMater");
        ex.rightAdvMater = Tagged(root, "rightAdvMater", "ItemAdvRight");
        Scene.Kid<SpriteText>(ex.rightAdvMater, "mater/numBg/num");
        Tagged(ex.rightAdvMater, "advRight", "advRight");
        Tagged(ex.rightAdvMater, "MaterBgR", "MaterBgR");
        // The advanced result slot stays hidden until the advanced list is chosen.
        ex.rightAdvMater.SetActive(false);
        root.SetActive(true);
        EngineHost.Frame();
        return ex;
    }

    /// <summary>
    /// Adds a named child and sets its tag; Unity throws if the tag is not defined in the project's
    /// tag list.
    /// </summary>
    static GameObject Tagged(GameObject parent, string name, string tag)
    {
        GameObject go = Scene.Kid(parent, name);
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// The object carries a MeshRenderer and is registered under an ExchangeTests/ path so the
    /// panel can load it as a prefab.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name, typeof(MeshRenderer));
        EngineHost.RegisterPrefab("ExchangeTests/" + name, go);
        return go;
    }

    /// <summary>
    /// Reads the count shown in the first slot, which is the held amount of the first listed
    /// material.
    /// </summary>
    static string Count(ExControl ex) { return ex.mater1.transform.Find("mater/numBg/num").GetComponent<SpriteText>().Text; }

    /// <summary>Picks the first listed material (white stone 1) and lets its amount come up on the scale.</summary>
    static SpriteText Pick(ExControl ex)
    {
        ex.materBtn1.Press();
        EngineHost.RunFor(1);
        return ex.leftPrefab.GetComponentInChildren<SpriteText>();
    }

    [Fact]
    public void NormalExchangeTurnsFiveWhiteStonesIntoOneGreenStoneInStepsOfFive()
    {
        // With 12 white stones the amount starts at 5 and AddBtn steps it to 10; a further press
        // keeps 10 because 15 is more than 12.
        ExControl ex = Exchange(30001001, 12);
        Assert.Equal("12", Count(ex));
        SpriteText amount = Pick(ex);
        Assert.Equal("5", amount.Text);
        ex.AddBtn.Press();
        Assert.Equal("10", amount.Text);
        ex.AddBtn.Press();
        Assert.Equal("10", amount.Text);

        // Trading 10 leaves 12 - 10 = 2 white stones and gives 10 / 5 = 2 green stones, and the
        // slot count updates to 2.
        ex.DoEx.Press();
        Assert.Contains("30001001'2", PlayerPrefs.GetString("Material"));
        Assert.Contains("30002001'2", PlayerPrefs.GetString("Material"));
        Assert.Equal("2", Count(ex));
        EngineHost.RunFor(5);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TappingAGreenStoneExchangesItForABlueStone()
    {
        ExControl ex = Exchange(30002001, 5);
        // The fourth slot is the green stone, so 5 of them become one blue stone, 30003001.
        ex.materBtn4.Press();
        EngineHost.RunFor(1);
        ex.DoEx.Press();
        Assert.Contains("30002001'0", PlayerPrefs.GetString("Material"));
        Assert.Contains("30003001'1", PlayerPrefs.GetString("Material"));
        EngineHost.RunFor(5);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ExchangeIsRefusedWithFewerThanFiveSourceMaterials()
    {
        // With 3 stones the amount shows 3, below 5, so DoEx shows the refusal tip and neither
        // table count changes.
        ExControl ex = Exchange(30001001, 3);
        Assert.Equal("3", Pick(ex).Text);
        ex.DoEx.Press();
        Assert.Equal("你没有更多的素材可以兑换啦！", ex.TiShi.GetComponentInChildren<SpriteText>().Text);
        Assert.Equal(3, MaterialControl.instance.m_hasMaterialTable["30001001"]);
        Assert.Equal(0, MaterialControl.instance.m_hasMaterialTable["30002001"]);
        EngineHost.RunFor(3);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ExchangeIntoAFullStoreIsRefusedAndKeepsTheSourceMaterials()
    {
        // The green store already holds upperLimitNumber, so the trade is refused with
        // OverUpperLimitText and all 5 white stones remain.
        ExControl ex = Exchange(30001001, 5, 30002001, MaterialControl.upperLimitNumber);
        Pick(ex);
        ex.DoEx.Press();
        Assert.Equal("OverUpperLimitText", ResearchScene.Tip());
        Assert.Equal(5, MaterialControl.instance.m_hasMaterialTable["30001001"]);
        Assert.Equal(MaterialControl.upperLimitNumber, MaterialControl.instance.m_hasMaterialTable["30002001"]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AdvancedExchangeGivesOneOfTheListedResults()
    {
        ExControl ex = Exchange(31001000, 5);
        // AdvButton switches the slots to the advanced list; 5 star shards become one 31002000.
        ex.AdvButton.Press();
        Assert.Equal("5", Count(ex));
        Pick(ex);
        ex.DoEx.Press();
        Assert.Contains("31001000'0", PlayerPrefs.GetString("Material"));
        Assert.Contains("31002000'1", PlayerPrefs.GetString("Material"));
        EngineHost.RunFor(5);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AdvancedExchangeIntoAFullStoreKeepsTheSourceMaterials()
    {
        // The advanced result is already at the cap, so the 5 source shards are kept.
        ExControl ex = Exchange(31001000, 5, 31002000, MaterialControl.upperLimitNumber);
        ex.AdvButton.Press();
        Pick(ex);
        ex.DoEx.Press();
        Assert.Equal("OverUpperLimitText", ResearchScene.Tip());
        Assert.Equal(5, MaterialControl.instance.m_hasMaterialTable["31001000"]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ATradeThatThrowsTakesNothingAndDoesNotBlockTheNextTrade()
    {
        ExControl ex = Exchange(30001001, 12);
        UserFile.Instance.m_hasExchangeDicContent["AfterMaterCount"]["1"] = "0"; // a zero yield ratio
        Pick(ex);
        // The exception escapes the press and no stones are taken.
        Assert.Throws<System.DivideByZeroException>(() => ex.DoEx.Press());
        UserFile.Instance.m_hasExchangeDicContent["AfterMaterCount"]["1"] = "1";
        // After the ratio is set back to 1, the next trade still runs: 5 of the 12 stones go,
        // leaving 7, for one green stone.
        EngineHost.RunFor(2);
        ex.DoEx.Press();
        Assert.Contains("30001001'7", PlayerPrefs.GetString("Material"));
        Assert.Contains("30002001'1", PlayerPrefs.GetString("Material"));
    }

    [Fact]
    public void AFailedAdvancedTradeLeavesTheShownCount()
    {
        ExControl ex = Exchange(31001000, 5);
        UserFile.Instance.m_hasExchangeDicContent["Exchange"]["7"] = "31009999"; // a result the goods table lacks
        ex.AdvButton.Press();
        Pick(ex);
        // The refusal tip shows, and both the shown count and the table keep all 5 shards.
        ex.DoEx.Press();
        Assert.Equal("暂时没有更高级的素材可以兑换……", ex.TiShi.GetComponentInChildren<SpriteText>().Text);
        Assert.Equal("5", Count(ex));
        Assert.Equal(5, MaterialControl.instance.m_hasMaterialTable["31001000"]);
    }

    [Fact]
    public void PickingAMaterialAfterOneInTheBlueListSetsTheAmountAgain()
    {
        ExControl ex = Exchange(30001001, 12, 30002001, 5);
        // blueArr is set after the build so the green stone counts as a blue-list material.
        ex.blueArr = new[] { 30002001 };
        // Picking the green stone first and then white stone 1 must reset the amount to 5 so
        // AddBtn can step it to 10.
        ex.materBtn4.Press();
        EngineHost.RunFor(1);
        SpriteText amount = Pick(ex);
        Assert.Equal("5", amount.Text);
        ex.AddBtn.Press();
        Assert.Equal("10", amount.Text);
    }

    [Fact]
    public void AnEmptyListShowsNoSlots()
    {
        ExControl ex = Exchange();
        // With nothing held and an empty advanced list, switching to it hides every slot,
        // including the first and the fourth.
        ex.advArray = new int[0];
        ex.AdvButton.Press();
        Assert.False(ex.mater1.activeSelf);
        Assert.False(ex.mater4.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
