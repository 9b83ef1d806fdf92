/*
 * Exercises hub behaviour on a HubScene: the tab switch behind the closing doors, the coin tip and
 * its callbacks, a guide step that selects the battle tab, the window scale animations and the
 * background close button. Each test advances simulated time with EngineHost and fails on any
 * exception logged along the way. RunUntil's limits bound every wait, so a step that never happens
 * fails the test instead of hanging it.
 */
using UnityEngine;
using Xunit;

public class HubTests
{
    [Fact]
    public void WelfareTabOpensBehindTheDoorWithAVoiceLine()
    {
        HubScene hub = new HubScene(0, 100);
        CutControl cut = hub.cut;
        DoorController door = DoorController.instance;
        Assert.True(cut.readyRoom.activeSelf);

        cut.welfareButton.Press();
        Assert.True(EngineHost.RunUntil(() => door.background.activeSelf, 5));
        // The tab switches once the doors have shut, and the doors open again afterwards.
        Assert.True(EngineHost.RunUntil(() => cut.welfare.activeSelf, 60));
        Assert.True(EngineHost.RunUntil(() => !door.background.activeSelf, 120));

        Assert.False(cut.readyRoom.activeSelf || cut.research.activeSelf || cut.battleground.activeSelf);
        Assert.True(cut.welfare.transform.Find("MainWelfare").gameObject.activeSelf);
        // The chosen tab's button ends disabled, while the button of the tab left behind is back
        // to normal.
        Assert.Equal(UIButton.CONTROL_STATE.DISABLED, cut.welfareButton.controlState);
        Assert.Equal(UIButton.CONTROL_STATE.NORMAL, cut.readyRommButton.controlState);
        Assert.Equal("Thank you for the gift!", cut.txtDetailsZhu.Text);
        // The left door's resting x, compared to one decimal place, shows that the doors finished
        // their reopening.
        Assert.Equal(-906.9528f, door.leftDoor.transform.localPosition.x, 1);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ShortOfCoinsTipOpensAndClosesIntoTheGoldShop()
    {
        new HubScene(0, 100);
        LoadResourceController.ShowShortOfCoins();
        GameObject tips = GameObject.Find("TipsWin(Clone)");
        TipsWinController controller = tips.GetComponentInChildren<TipsWinController>();
        // ShowShortOfCoins opens TipsWin with only the coin text switched on among its text
        // children.
        Assert.True(tips.transform.Find("CoinTipsText").gameObject.activeSelf);
        Assert.False(tips.transform.Find("MaterialTipsText").gameObject.activeSelf);

        // The background closes the tip once the 0.6 s opening has finished.
        EngineHost.RunFor(0.7f);
        controller.bgBtn.Press();
        Assert.True(EngineHost.RunUntil(() => !tips.activeSelf, 60));
        Assert.False(tips.transform.Find("CoinTipsText").gameObject.activeSelf);
        // With no callback passed, closing the coin tip leads on to the gold shop.
        Assert.True(EngineHost.RunUntil(HubScene.GoldShopOpen, 10));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AGuideStepOpensTheBattleTabWithOnlyItsButtonMarked()
    {
        HubScene hub = new HubScene(0, 100);
        // The guide's step 5 at game level 6 sends the player back to the battle tab.
        PlayerPrefs.SetInt("GuideStep", 5);
        PlayerPrefs.SetInt("gameLevel", 6);
        // Dropping the cached guide and reloading the scene makes the hub read step 5 afresh, as a
        // new start of the game would.
        Scene.RestartGuide();
        Application.LoadLevel("FD_ChooseLevel");
        EngineHost.Frames(2);
        CutControl cut = hub.cut;
        Assert.True(cut.battleground.activeSelf);
        Assert.False(cut.readyRoom.activeSelf);
        Assert.Equal(UIButton.CONTROL_STATE.HOVER, cut.battlegroundButton.controlState);
        Assert.Equal(UIButton.CONTROL_STATE.NORMAL, cut.readyRommButton.controlState);
        Assert.Equal(UIButton.CONTROL_STATE.NORMAL, cut.readyRoomTitle.controlState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AWindowGrowsToItsFullSizeAndShrinksBeforeItHides()
    {
        HubScene hub = new HubScene(0, 100);
        Transform window = Scene.Kid(null, "Window").transform;
        hub.cut.StartCoroutine(EffectController.OpenWin(window, Vector3.zero, Vector3.one, 5));
        EngineHost.RunFor(5f);
        // The five-second run spans the whole opening, so the scale ends exactly at Vector3.one.
        Assert.Equal(Vector3.one, window.localScale);
        hub.cut.StartCoroutine(EffectController.CloseWin(window, Vector3.one, Vector3.zero, 5));
        EngineHost.Frame();
        // One frame into CloseWin, the window is still active and only partly scaled down; it is
        // hidden only once the scale reaches zero.
        Assert.True(window.gameObject.activeSelf);
        Assert.InRange(window.localScale.x, 0.1f, 0.99f);
        EngineHost.RunFor(5f);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, window.localScale);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ATipRunsTheCallbackItIsGivenAndTheOneThatCallbackLeaves()
    {
        new HubScene(0, 100);
        string ran = "";
        LoadResourceController.ShowShortOfCoins(p =>
        {
            ran += "coins;";
            LoadResourceController.ShowSkillAlreadyText(q => ran += "skill;");
        });
        // The first CallBack runs the coin callback, which registers the skill tip's callback; the
        // second CallBack runs that one. Both therefore run in order, and neither runs twice.
        LoadResourceController.CallBack();
        LoadResourceController.CallBack();
        Assert.Equal("coins;skill;", ran);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheBackgroundButtonClosesItsWindow()
    {
        EngineHost.Reset(System.IO.Path.GetTempFileName());
        GameObject window = Scene.Kid(null, "Window");
        BackgroudController close = Scene.Kid<BackgroudController>(window, "Background");
        close.bgBtn = close.gameObject.AddComponent<UIButton>();
        close.showWin = window.AddComponent<UIPanel>();
        EngineHost.Frame();
        close.bgBtn.Press();
        EngineHost.Frame();
        // GameObject.Find returns null for a destroyed object and for an inactive one alike, so
        // this check accepts either way of closing.
        Assert.Null(GameObject.Find("Window"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
