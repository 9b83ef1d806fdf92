using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static SpriteText coinLabel;
    static GoldWindowController header;

    // A gold dialog prefab (Prefabs/GoldWindowDialog, or GoldWindowDialog2 for VIPs): backdrop, scroll list with its slider,
    // and the list's pack template (a button invoking BuyButton.Buy, with Gold/lab and RMB labels).
    static void Dialog(string path)
    {
        GameObject dialog = new GameObject(path);
        GoldDialogControl control = dialog.AddComponent<GoldDialogControl>();
        control.goldDialog = dialog;
        control.vipText = Scene.Kid<SpriteText>(dialog, "VipText").gameObject;
        control.dialogBG = Scene.Kid<MeshRenderer>(dialog, "BG").gameObject;
        UIScrollList list = Scene.Kid<UIScrollList>(dialog, "ScrollList");
        control.scrollList = list.gameObject;
        list.slider = Scene.Kid<UISlider>(dialog, "Slider");
        InitItem init = list.gameObject.AddComponent<InitItem>();
        init.scroll = list;
        init.slider = list.slider;
        GameObject item = new GameObject("Item");
        UIButton buy = item.AddComponent<UIButton>();
        buy.scriptWithMethodToInvoke = item.AddComponent<BuyButton>();
        buy.methodToInvoke = "Buy";
        init.gold_text = Scene.Kid<SpriteText>(Scene.Kid<Transform>(item, "Gold").gameObject, "lab");
        init.rmb_text = Scene.Kid<SpriteText>(item, "RMB");
        init.item = item;
        EngineHost.RegisterPrefab("Prefabs/Item", item);
        EngineHost.RegisterPrefab(path, dialog);
    }

    // The hub as the shop needs it: RunSdk (kept from the title), the UI root whose CutControl holds the header's coin label
    // (CutControl's tabs are left out, so it is disabled), the header's gold window buttons, and the two gold dialogs.
    static void BuildHub()
    {
        new GameObject("RunSdk").AddComponent<RunSdk>();
        new GameObject("AnimationController").AddComponent<AnimationController>();
        GameObject ui = new GameObject("UserUI");
        CutControl cut = Scene.Kid<CutControl>(ui, "CutControl");
        cut.enabled = false;
        cut.userUI = ui;
        cut.currentCoin = coinLabel = Scene.Kid<SpriteText>(ui, "Coin");
        coinLabel.text = PlayerPrefs.GetInt("coin").ToString();
        header = Scene.Kid<GoldWindowController>(ui, "GoldWindow");
        header.glod = Scene.Kid<UIButton>(ui, "Glod");
        header.VIP = Scene.Kid<UIButton>(ui, "VIP");
        header.iceCream = Scene.Kid<UIButton>(ui, "IceCream");
        Dialog("Prefabs/GoldWindowDialog");
        Dialog("Prefabs/GoldWindowDialog2");
    }

    static UIButton[] OpenShop(string prefs)
    {
        EngineHost.Reset(prefs);
        UserFile.LoadAllResource();
        EngineHost.RegisterScene("FD_ChooseLevel", BuildHub);
        Application.LoadLevel("FD_ChooseLevel");
        EngineHost.Frames(2);
        header.glod.Press();
        EngineHost.Frames(2);
        return LoadResourceController.goldWindowDialog.GetComponentsInChildren<UIButton>();
    }

    [Fact]
    public void OnlyAPaidPurchaseAddsThePackCoinsAndVip()
    {
        string prefs = Path.GetTempFileName();
        EngineHost.Reset(prefs);
        PlayerPrefs.SetInt("coin", 500);
        UIButton[] packs = OpenShop(prefs);
        Assert.Equal(5, packs.Length);
        Assert.Equal("￥ 2.00", packs[1].transform.FindChild("RMB").GetComponent<SpriteText>().text);

        packs[1].Press();
        EngineHost.Frames(2);
        Assert.Contains("doBilling(TOOL6, 2.00, 2150)", AndroidJavaObject.ActivityCalls);
        Assert.Contains("showPayResult(充值失败)", AndroidJavaObject.ActivityCalls);
        Assert.Equal("500", coinLabel.text);
        Assert.False(UserProfileManager.M_bIsVip);

        AndroidJavaObject.PayResultForTests = "1";
        packs[1].Press();
        EngineHost.Frames(2);
        Assert.Equal("2650", coinLabel.text);
        Assert.Equal(2650, PlayerPrefs.GetInt("coin"));
        Assert.Empty(EngineHost.Exceptions);

        // After a restart the player is still VIP, and the gold button opens the VIP dialog.
        OpenShop(prefs);
        Assert.True(UserProfileManager.M_bIsVip);
        Assert.False(LoadResourceController.goldWindowDialog.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
