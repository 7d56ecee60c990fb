using System.Linq;
using Host;
using SA.Android.SDK.Monetization;
using UnityEngine;
using Xunit;

namespace Game.Tests;

public class ShopTests
{
    // The Android billing bridge's answer, sent by the test itself.
    private static void Callback(string code)
    {
        GameObject.Find("Main").SendMessage("OnCallback", code);
    }

    // The connection check saw a network (these machines have none): only so that a purchase
    // reaches the store stand-in, whose answer stays its own.
    private static void Online()
    {
        typeof(Main).GetProperty("ThereIsConnection").SetValue(null, true);
    }

    private static void WaitDialog(string title)
    {
        Play.Until(() => EtceteraAndroid.OpenDialog != null && EtceteraAndroid.OpenDialog.Title == title, "dialog " + title);
    }

    // The unlock popup's yes asks the bridge to bill; nothing is granted until the
    // bridge answers "4" (red planet): then the planet key and BuyPlanet are set and scene 1 reloads.
    [Fact]
    public void PlanetBillingUnlocksOnlyOnTheBridgeAnswer()
    {
        Play.Start();
        Play.Tap("ButtonPurchase");
        Play.Tap("PlanetStatusBuyButtonRed");
        Play.UntilMenu("MenuUnlockedPopup");
        Play.Tap("MenuUnlockedAllPlanets");
        Assert.Contains(", 4, Main)", Assert.Single(Play.BridgeCalls("BillingReq")));
        Play.Wait(60);
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet2Red));

        GameObject main = GameObject.Find("Main");
        Callback("4");
        Assert.Equal(1, PlayerPrefs.GetInt(Const.BuyPlanet));
        Play.Until(() => main == null && GameObject.Find("Main") != null, "scene 1 reloaded");
        Assert.Equal(1, PlayerPrefs.GetInt("RedPlanet"));
        Assert.True(PurchaseManager.IsPlanetPurchased(PlanetType.Planet2Red));
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet3Brown));
        Assert.Empty(Play.Errors);
    }

    // The Google Play purchase answers USER_CANCELED, an error alert shows and the
    // planet stays locked.
    [Fact]
    public void CancelledStorePurchaseKeepsThePlanetLocked()
    {
        Play.Start();
        Online();
        PurchaseManager.PurchasePlanet(StoreProducts.RedPlanet);
        Assert.Contains(PluginCalls.Log, c => c.StartsWith("MonetizationPlugin.GoogleInAppPay(\"td.ds.red_planet\""));
        WaitDialog("Error");
        Play.Answer("Ok");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet2Red));
        Assert.Empty(Play.Errors);
    }

    // Offline, the free (offerwall) unlock opens the no-connection alert and unlocks nothing.
    [Fact]
    public void OfferwallUnlockOfflineShowsAlertAndUnlocksNothing()
    {
        Play.Start();
        Play.Tap("ButtonPurchase");
        Play.Tap("PlanetStatusUnlockButtonBrown");
        WaitDialog(Strings.Get(11000));
        Assert.Equal(Strings.Get(11001), EtceteraAndroid.OpenDialog.Message);
        Play.Answer("Ok");
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet3Brown));
        Assert.DoesNotContain(PluginCalls.Log, c => c.Contains("LaunchSPUnlockOfferWall"));
        Assert.True(Player.IsMenuActive("MenuPurchase"));
    }

    // Online: an offer opened but not completed comes back locked, so neither its
    // status check nor the offer poll after the start unlocks the planet.
    [Fact]
    public void AnOfferStillLockedUnlocksNothingOnline()
    {
        Play.Start();
        Play.Wait(150);
        Online();
        Play.Tap("ButtonPurchase");
        Play.Tap("PlanetStatusUnlockButtonRed");
        WaitDialog(Strings.Get(5000));
        Play.Answer("Ok");
        Play.Until(() => PluginCalls.Log.Count(c => c.Contains("RequestSPUnlockItemsStatus")) == 2, "the offer poll", 450);

        Assert.Contains(PluginCalls.Log, c => c.Contains("LaunchSPUnlockOfferWall(\"RED_PLANET\""));
        Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet2Red));
        Assert.Empty(Play.Errors);
    }

    // On this Google Play build restore purchases does nothing: no block, no dialog, no
    // unlock, and the menu still answers taps.
    [Fact]
    public void RestorePurchasesDoesNothingOnGooglePlay()
    {
        Play.Start();
        Play.Tap("ButtonRestorePurchases");
        Play.Wait(30);
        Assert.Null(EtceteraAndroid.OpenDialog);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PurchaseManager.IsAllPlanetsPurchased());
        Play.Tap("ButtonPurchase");
        Play.UntilMenu("MenuPurchase");
        Assert.Empty(Play.Errors);
    }

    private static int OpenDonate()
    {
        Play.Start();
        Play.Tap("ButtonNewGame");
        Play.Tap("ButtonByuStars");
        Play.Until(() => Player.Find("ButtonDonate1") != null, "the donate buttons");
        return GamePlay.SkillManager.SkillPoints;
    }

    // A donation offline (no-connection alert) or cancelled by the store (error alert)
    // grants no skill points.
    [Fact]
    public void DonationOfflineOrCancelledGrantsNothing()
    {
        int points = OpenDonate();
        Play.Tap("ButtonDonate1");
        WaitDialog(Strings.Get(11000));
        Play.Answer("Ok");
        Online();
        Play.Tap("ButtonDonate1");
        WaitDialog("Error");
        Play.Answer("Ok");
        Assert.Equal(points, GamePlay.SkillManager.SkillPoints);
        Assert.False(PlayerPrefs.HasKey("Donated_Donate1"));
    }

    // A donation (the first tier) that the store reports as bought, made so by the test,
    // gives 3 skill points and the thank-you alert.
    [Fact]
    public void DonationBoughtGivesSkillPoints()
    {
        int points = OpenDonate();
        MonetizationPlugin.MarkOwnedForTest("td.ds.donate_1");
        try
        {
            Online();
            Play.Tap("ButtonDonate0");
            WaitDialog(Strings.Get(3106));
        }
        finally
        {
            MonetizationPlugin.MarkOwnedForTest("td.ds.donate_1", false);
        }
        Assert.Equal(points + 3, GamePlay.SkillManager.SkillPoints);
        Assert.Equal(1, PlayerPrefs.GetInt("Donated_Donate0"));
        Play.Answer(Strings.Get(27));
        Assert.Equal(1f, Time.timeScale);
    }

    // Each pack asks the bridge for its product (0, 1, 2) and grants nothing by itself; the
    // shop shows the count, the bridge answer "1" adds 70 diamonds, and the close button and
    // Escape close the shop.
    [Fact]
    public void DiamondShopTakesThePackAnswerAndCloses()
    {
        Play.Start();
        Play.Tap("ButtonShopMenu");
        Play.UntilMenu("MenuDiamondShop");
        int diamonds = PlayerPrefs.GetInt(Const.Diamonds);
        for (int pack = 0; pack < 3; pack++)
        {
            Play.Tap("DiamondShopBuyButton" + pack);
            Assert.EndsWith(", " + pack + ", Main)", Play.BridgeCalls("BillingReq").Last());
        }
        Assert.Equal(3, Play.BridgeCalls("BillingReq").Count());
        Assert.Equal(diamonds, PlayerPrefs.GetInt(Const.Diamonds));
        Callback("1");
        Play.Wait(2);
        Assert.Equal(diamonds + 70, PlayerPrefs.GetInt(Const.Diamonds));
        Assert.Equal((diamonds + 70).ToString(), Player.Find("BuildMenuDiamond").GetComponent<TextBox>().Text);
        Play.Tap("MenuDiamondShopButtonNo");
        Assert.False(Player.IsMenuActive("MenuDiamondShop"));
        Play.Tap("ButtonShopMenu");
        Play.UntilMenu("MenuDiamondShop");
        Play.Key("Escape");
        Assert.False(Player.IsMenuActive("MenuDiamondShop"));
        Assert.True(Player.IsMenuActive("MenuMain"));
    }

    // The little gift asks for product 9; its answer sets the gift flags, and the next
    // mission's HUD grants 200 money and 100 tech once.
    [Fact]
    public void LittleGiftGrantsMoneyAndTechInTheNextMission()
    {
        Play.Start();
        Play.Tap("ButtonlittleGiftMenu");
        Play.Tap("littleGiftShopBuyButton");
        Assert.Contains(", 9, Main)", Assert.Single(Play.BridgeCalls("BillingReq")));
        Assert.False(PlayerPrefs.HasKey("MenulittleGiftShopbuy"));
        Callback("9");
        Play.Wait(30);
        Assert.Equal(1, PlayerPrefs.GetInt("MenulittleGiftShop"));
        Assert.False(Player.IsMenuActive("MenulittleGiftShop"));

        Play.PlayGreenMission();
        Assert.Equal((int)GameSettings.settings.system.starting_money + 200, GamePlay.Money);
        Assert.Equal(100, GamePlay.Tech);
        Assert.Equal(0, PlayerPrefs.GetInt("MenulittleGiftShopbuy"));
    }

    // Back does nothing while a shop is open; the shop's No and the skills help's hide close
    // them; back and Escape walk missions → planets → main menu.
    [Fact]
    public void BackAndEscapeReturnToThePreviousMenu()
    {
        Play.Start();
        Play.Tap("ButtonNewGame");
        Play.Tap("MenuPlanets/ButtonShopMenu");
        Play.UntilMenu("MenuDiamondShop");
        Play.Tap("ButtonBackToMainMenu");
        Play.Tap("MenuDiamondShopButtonNo");
        Play.Wait(30);
        Assert.Equal(new[] { "MenuPlanets" }, Player.ActiveMenus());

        Play.Tap("ButtonSkillsMenu");
        Play.Tap("ButtonOk");
        Play.Tap("ButtonHide");
        Assert.Equal(new[] { "MenuSkills" }, Player.ActiveMenus());
        Play.Key("Escape");
        Play.Wait(30);
        Play.Tap("ButtonSelect");
        Play.UntilMenu("MenuMissions");
        Play.Wait(30);
        Play.Key("Escape");
        Play.Wait(30);
        Assert.Equal(new[] { "MenuPlanets" }, Player.ActiveMenus());
        Play.Tap("ButtonBackToMainMenu");
        Assert.Equal(new[] { "MenuMain" }, Player.ActiveMenus());
        Assert.Empty(Play.Errors);
    }
}
