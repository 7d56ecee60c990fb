using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests;

public class BootTests
{
    // The menu scene boots through Main's stages to the main menu.
    [Fact]
    public void TheMenuSceneBootsToTheMainMenu()
    {
        Play.Start();

        Assert.Equal("MainMenu", Player.Scene);
        Assert.True(Player.IsMenuActive("MenuMain"));
        Assert.Contains(Play.BridgeCalls("init"), c => c.Contains("AndroidInterface"));
        Assert.True(PlayerPrefs.HasKey("IsLightVersion"));
        Assert.Equal(Const.InitalDiamods, PlayerPrefs.GetInt(Const.Diamonds));
        Assert.Empty(Play.Errors);
    }

    // The app paused or losing focus in a mission pauses the game and sets the volumes saved
    // in Persist.
    [Theory]
    [InlineData("OnApplicationPause", true)]
    [InlineData("OnApplicationFocus", false)]
    public void LeavingTheAppInAMissionPausesItWithTheSavedVolumes(string message, bool value)
    {
        Play.Start();
        Play.PlayGreenMission();
        Persist.SetValue(SavedParam.MusicVolume.ToString(), 0.2f);
        Persist.SetValue(SavedParam.FxVolume.ToString(), 0.7f);

        EngineHost.SendToAll(message, value);
        Play.Wait(5);

        Assert.True(GamePlay.IsPaused());
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0.2f, SoundManager.instance.background.GetVolume());
        Assert.Equal(0.7f, SoundManager.instance.speech.GetVolume());
        Assert.Empty(Play.Errors);
    }

    // The big gift's billing request grants nothing by itself; the bridge's result "3"
    // does.
    [Fact]
    public void TheGiftIsGrantedOnlyByTheBillingResult()
    {
        Play.Start();
        int diamonds = PlayerPrefs.GetInt(Const.Diamonds);
        Play.Tap("ButtonGiftMenu");
        Play.Tap("GigGiftShopBuyButton");
        Assert.Contains(Play.BridgeCalls("BillingReq"), c => c.Contains(", 3, Main)"));
        Assert.Equal(diamonds, PlayerPrefs.GetInt(Const.Diamonds));

        GameObject.Find(Main.ComponentName).SendMessage("OnCallback", "3");
        Play.Wait(30);

        Assert.Equal(diamonds + 300, PlayerPrefs.GetInt(Const.Diamonds));
        Assert.Equal(2 + 3, PlayerPrefs.GetInt(Const.BombTimes));
        Assert.False(Player.IsMenuActive("MenuBigGiftShop"));
        Assert.Empty(Play.Errors);
    }

    // The ping gets no answer, so there is no connection and a planet offer says so.
    [Fact]
    public void WithoutNetworkAPlanetOfferAnswersNoConnection()
    {
        Play.Start();
        Play.Wait(150);
        Assert.False(Main.ThereIsConnection);

        Play.Tap("ButtonPurchase");
        Play.Tap("PlanetStatusUnlockButtonRed");

        Assert.Equal(Strings.Get(11000), EtceteraAndroid.OpenDialog.Title);
        Assert.DoesNotContain(PluginCalls.Log, c => c.Contains("LaunchSPUnlockOfferWall"));
        Assert.False(PlayerPrefs.HasKey(StoreProducts.RedPlanet.ToString()));
    }

    // The offerwall poll 10 s after the start asks nothing offline and unlocks nothing.
    [Fact]
    public void TheOfferPollAtStartUnlocksNothingOffline()
    {
        Play.Start();
        Play.Wait(360);

        Assert.DoesNotContain(PluginCalls.Log, c => c.Contains("RequestSPUnlockItemsStatus"));
        Assert.False(PlayerPrefs.HasKey(StoreProducts.RedPlanet.ToString()));
        Assert.False(PlayerPrefs.HasKey("SP_gate_ulocked"));
        Assert.Empty(Play.Errors);
    }

    // A Russian system gives the Russian texts; a language chosen in the options is saved and
    // wins over it at the next start.
    [Fact]
    public void TheSystemLanguagePicksTheTextsUntilALanguageIsSaved()
    {
        EngineHost.SystemLanguage = SystemLanguage.Russian;
        try
        {
            string folder = Play.Start();
            Assert.Equal("Нет связи", Strings.Get(11000));

            Play.Tap("ButtonOptions");
            Play.Tap("ButtonLanguage");
            Play.Tap("ButtonLangEn");
            Play.UntilMenu("MenuMain");
            Play.Start(folder);

            Assert.Equal("No connection", Strings.Get(11000));
            Assert.Empty(Play.Errors);
        }
        finally
        {
            EngineHost.SystemLanguage = SystemLanguage.English;
        }
    }

    // The start's plugin test scene holds the two OnGUI pages, whose pressed buttons reach the
    // plugin stand-ins: a web page, a prompt answered; Twitter is not signed in.
    [Fact]
    public void ThePluginTestPagesReachThePluginStandIns()
    {
        Play.Start(scene: GameStart.PluginTestsScene);
        Assert.Null(Player.Press("Show Web Page"));
        Assert.Equal(EtceteraAndroid.DialogKind.WebView, EtceteraAndroid.OpenDialog.Kind);
        Play.Answer("Close");
        Assert.Null(Player.Press("Show Prompt"));
        Play.Answer("hello");
        Assert.Contains("ShowPromptWithOneField result - hello", Play.Log);

        Assert.Null(Player.Press("** Switch To Twitter Screen **"));
        Assert.Null(Player.Press("Twitter IsLoggedIn"));
        Assert.Contains("Twitter is logged in: False", Play.Log);
        Assert.Empty(Play.Errors);
    }

    // A Facebook post needs a granted publish login: one cancelled leaves the read-only
    // session without it, so the next post asks again; a post whose login failed is dropped, so
    // the login that succeeds after a retry posts once.
    [Fact]
    public void AFacebookPostWaitsForAGrantedPublishLogin()
    {
        Play.Start(scene: GameStart.PluginTestsScene);
        try
        {
            Assert.Null(Player.Press("Facebook Login"));
            FacebookManager.AnswerLoginForTest(null);
            Assert.Null(Player.Press("Facebook ReauthWithPublish"));
            FacebookManager.AnswerLoginForTest("cancelled");
            for (int i = 0; i < 2; i++)
            {
                Assert.Null(Player.Press("Facebook Message"));
                Assert.DoesNotContain(PluginCalls.Log, c => c.StartsWith("Facebook.postMessage("));
                FacebookManager.AnswerLoginForTest(i == 0 ? "cancelled" : null);
            }
            Assert.Single(PluginCalls.Log, c => c.StartsWith("Facebook.postMessage("));
            Assert.Equal(3, PluginCalls.Log.Count(c => c.Contains("loginWithSingleSignOn(\"email\", \"publish_actions\")")));
        }
        finally
        {
            Player.Press("Facebook Logout");
        }
        Assert.Empty(Play.Errors);
    }
}
