/*
 * Tests the hub header and its stamina refill against a HubScene built with given coins and
 * stamina. Each test changes PlayerPrefs or moves the pointer, advances simulated time through
 * EngineHost, and then reads the header texts, the date window and the sounds played. The header's
 * refresh is what carries the saved values into view. BuyStamina drives the refill dialog through
 * its buttons, and the two refill tests differ only in whether 1500 or 999 coins cover the price.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeaderTests
{
    /// <summary>
    /// Looks up the named child below the TextMesh and returns its text; a missing child makes Find
    /// return null, and the test fails with a NullReferenceException.
    /// </summary>
    static string Text(TextMesh parent, string child)
    {
        return parent.transform.Find(child).GetComponent<TextMesh>().text;
    }

    [Fact]
    public void HeaderFollowsCoinsStaminaAndVip()
    {
        HubScene hub = new HubScene(250, 50);
        InitMainInterface header = hub.header;
        Assert.Equal("250", header.gold_count_text.Text);
        Assert.Equal("50/100", header.iceCream_text.Text);
        Assert.Equal("notVip", header.vip.renderer.material.mainTexture.name);

        // Ten minutes since the last point: two points come back and the next is five minutes off.
        long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        // 601 s is two five-minute intervals plus about 1 s. So 50 becomes 52 and, after the 1.5 s
        // run below, about 298 s remain, which shows as "04 : 5x".
        PlayerPrefs.SetString("IceCreamTime", (now - 601).ToString());
        PlayerPrefs.SetInt("coin", 900);
        UserProfileManager.M_bIsVip = true;
        // The pointer rests on the clock icon, which opens the date window.
        EngineHost.SetMouse(new Vector3(672, 512, 0));
        EngineHost.RunFor(1.5f);
        Assert.True(hub.clock.gameObject.activeSelf);
        Assert.Equal("900", header.gold_count_text.Text);
        Assert.Equal("52/100", header.iceCream_text.Text);
        Assert.Equal("vip", header.vip.renderer.material.mainTexture.name);
        // The VIP badge stops taking clicks once the player is VIP.
        Assert.False(header.vip.collider.enabled);
        Assert.StartsWith("04 : 5", Text(hub.clock.countDown, "CountDown"));
        Assert.Matches(@"^\d\d : \d\d : \d\d$", Text(hub.clock.dateTime, "Date"));

        // At the cap of 100 the countdown shows a fixed message in place of a time, and the saved
        // IceCreamTime key is removed.
        PlayerPrefs.SetInt("IceCream", 100);
        EngineHost.RunFor(1f);
        Assert.Equal("体力值已满", Text(hub.clock.countDown, "CountDown"));
        Assert.False(PlayerPrefs.HasKey("IceCreamTime"));

        // Leaving the clock closes the date window (its open and close sounds); with no mode choice
        // or research panel open, a click sounds for the nearest collider under the pointer: the
        // world map before the background.
        hub.cut.chioceMode.SetActive(false);
        header.mainResearch.SetActive(false);
        // The tags let the click code tell the map from the background; Map is given the smaller
        // z.
        Box("Background", 2).tag = "Background";
        Box("Map", 1).tag = "WorldMap";
        EngineHost.Click(new Vector3(480, 320, 0));
        Assert.Equal(new[] { "sound_pub_9", "sound_pub_10", "sound_pub_3" }, AudioManager.Instance.GetComponentsInChildren<AudioSource>().SelectMany(s => s.played).Select(c => c.name));
        Assert.Empty(EngineHost.Exceptions);
    }

    static GameObject Box(string name, float z)
    {
        GameObject box = new GameObject(name, typeof(BoxCollider));
        box.transform.position = new Vector3(0, 0, z);
        return box;
    }

    static IceCreamController BuyStamina(HubScene hub)
    {
        hub.goldWindow.iceCream.Press();
        IceCreamController dialog = LoadResourceController.iceCreamDialog.GetComponent<IceCreamController>();
        EngineHost.RunFor(0.7f);
        dialog.confirmButton.Press();
        EngineHost.RunFor(1f);
        return dialog;
    }

    [Fact]
    public void StaminaRefillTakesItsPriceInCoins()
    {
        HubScene hub = new HubScene(1500, 40);
        IceCreamController dialog = BuyStamina(hub);
        // 1500 coins become 500, so the refill costs 1000; with 999 coins the next test is
        // refused.
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));
        Assert.Equal(100, PlayerPrefs.GetInt("IceCream"));
        Assert.Equal("100/100", hub.header.iceCream_text.Text);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StaminaRefillWithTooFewCoinsShowsShortOfCoins()
    {
        HubScene hub = new HubScene(999, 40);
        IceCreamController dialog = BuyStamina(hub);
        Assert.Equal(999, PlayerPrefs.GetInt("coin"));
        Assert.Equal(40, PlayerPrefs.GetInt("IceCream"));
        Assert.False(dialog.gameObject.activeSelf);
        Assert.True(GameObject.Find("TipsWin(Clone)/CoinTipsText").activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
