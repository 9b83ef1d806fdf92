using UnityEngine;
using Xunit;

/// <summary>
/// The plot before the battle of stage 2001001 (Plotdialogue 1: Panda on the left with two
/// pages, then Lily on the right), on the battle scene of BattleScene. The tap camera looks along
/// +z at the "DialogBK" background (screen centre) and the "SkipBt" button (top right).
/// </summary>
public class PlotTests
{
    static readonly Vector3 Background = new Vector3(480, 320, 0), Skip = new Vector3(864, 576, 0);

    BattleScene battle;
    Dialog dialog;
    TextMesh text;

    /// <summary>The battle scene and its dialogue; plot, if given, holds plot 1's entries as
    /// name, portrait id'side, talk triples (portraits are tagged "Portrait").</summary>
    void Build(string gameId = "2001001", params string[] plot)
    {
        battle = new BattleScene(50, 40, 5);
        for (int i = 0; i < plot.Length; i++)
            UserFile.Instance.m_hasPlotdialogueDicContent[new[] { "CharacterName", "CharacterPicIDAndPos", "CharacterTalk" }[i % 3] + (i / 3 + 1)]["1"] = plot[i];
        PlayerPrefs.SetString("gameID", gameId);
        GameObject cam = new GameObject("UICamera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);

        dialog = new GameObject("Dialog").AddComponent<Dialog>();
        dialog.m_ObjCameraRoot = new GameObject("CameraRoot");
        new GameObject("Camera").transform.parent = dialog.m_ObjCameraRoot.transform;
        dialog.background = Tapped("BK", "DialogBK", Vector3.zero, new Vector3(20, 20, 1)).AddComponent<UIButton>();
        dialog.skipButton = Tapped("Skip", "SkipBt", new Vector3(6, 4, -1), Vector3.one).transform;
        dialog.Label = new GameObject("Label").AddComponent<UIButton>();
        dialog.m_sCharaterName = new GameObject("Name").AddComponent<UIButton>();
        dialog.LabelTexture = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        dialog.Name = new[] { "Panda", "Lily" };
        dialog.NameTexture = dialog.LabelTexture;
        dialog.PlayerPic = dialog.LabelTexture;
        dialog.Prefab = new GameObject("Portrait");
        dialog.Prefab.AddComponent<UIButton>();
        dialog.Prefab.tag = "Portrait";
        EngineHost.RegisterPrefab("Portrait", dialog.Prefab);
        dialog.DialogText = new GameObject("DialogText");
        text = dialog.DialogText.AddComponent<TextMesh>();
        dialog._FinishDialog = battle.finish;
        EngineHost.Frames(30);
    }

    static GameObject Tapped(string name, string tag, Vector3 at, Vector3 size)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.transform.position = at;
        obj.AddComponent<BoxCollider>().size = size;
        return obj;
    }

    bool Typing => dialog.DialogText.GetComponent<TypewriterEffectDialog>() != null;

    [Fact]
    public void TwoSpeakerPlotStepsThroughOnTapsToTheFight()
    {
        Build();
        Assert.Equal("Panda", dialog.m_sCharaterName.name);
        Assert.Same(dialog.LabelTexture[0], dialog.Label.renderer.material.mainTexture); // left side
        Assert.True(Typing);
        EngineHost.Click(Background);   // the whole first page at once
        Assert.False(Typing);
        Assert.Contains("attack!", text.text);
        EngineHost.Click(Background);   // second page
        Assert.True(EngineHost.RunUntil(() => !Typing, 200));
        Assert.Contains("stop them.", text.text);
        EngineHost.Click(Background);   // next speaker slides in on the right
        EngineHost.Frames(30);
        Assert.Equal("Lily", dialog.m_sCharaterName.name);
        Assert.Same(dialog.LabelTexture[1], dialog.Label.renderer.material.mainTexture);
        EngineHost.Click(Background);
        Assert.Contains("Leave it to me!", text.text);
        Assert.False(BattleScene.Is(StarStrike_GameState.IN_GAME));

        EngineHost.Click(Background);   // past the last speaker
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.IN_GAME), 300));
        Assert.True(dialog == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SkipEndsThePlotAndStartsTheFight()
    {
        Build();
        EngineHost.Click(Skip);
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.IN_GAME), 300));
        Assert.True(dialog == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Panda, then Lily, on one side before anyone speaks on the other: Lily takes Panda's place,
    /// turned the way Panda was, and the plot goes on to the fight.
    /// </summary>
    [Theory]
    [InlineData("0")]
    [InlineData("1")]
    public void TwoSpeakersOnOneSideTakeTurns(string side)
    {
        Build("2001001", "Panda", "10001'" + side, "Hi.", "Lily", "10002'" + side, "Hello.");
        EngineHost.Click(Background);   // next speaker
        EngineHost.Frames(45);
        Assert.Equal("Lily", dialog.m_sCharaterName.name);
        Assert.Contains("Hello.", text.text);
        GameObject[] portraits = GameObject.FindGameObjectsWithTag("Portrait");
        Assert.Equal(portraits[0].transform.localRotation, portraits[1].transform.localRotation);

        EngineHost.Click(Background);
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.IN_GAME), 300));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// An entry with no portrait id and no talk shows the prefab's portrait over an empty page,
    /// and a tap goes on to the next speaker.
    /// </summary>
    [Fact]
    public void EntryWithoutPortraitOrTalkIsAnEmptyPage()
    {
        Build("2001001", "Panda", "", "", "Lily", "10002'1", "Go!");
        EngineHost.Click(Background);
        EngineHost.Frames(30);
        Assert.Equal("Go!", text.text);
        EngineHost.Click(Background);
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.IN_GAME), 300));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData("2001003")] // no PlotId
    [InlineData("2002001")] // a boss stage
    public void StageWithoutPlotStartsTheFightAtOnce(string gameId)
    {
        Build(gameId);
        Assert.True(dialog == null);
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.IN_GAME), 300));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ATweenedPositionMovesFromItsStartToItsEnd()
    {
        EngineHost.Reset(System.IO.Path.GetTempFileName());
        TweenPosition tween = new GameObject("Talker").AddComponent<TweenPosition>();
        tween.from = Vector3.zero;
        tween.to = new Vector3(10, 0, 0);
        tween.duration = 5;
        EngineHost.Frame();
        Assert.InRange(tween.transform.localPosition.x, 0.1f, 9.9f);
        EngineHost.RunFor(1f);
        Assert.Equal(tween.to, tween.transform.localPosition);
    }
}
