using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests;

public class MissionEndTests
{
    /// <summary>
    /// Plays green mission 1 at x2 speed, as a player does once the briefing has closed.
    /// </summary>
    private static void PlayFast(int lives = 0)
    {
        Play.Start();
        Play.PlayGreenMission();
        Play.Wait(30);
        if (lives > 0)
        {
            GamePlay.Lives = lives;
        }
        Play.Tap("BuildMenuButtonTime");
    }

    private static void Lose()
    {
        PlayFast(lives: 1);
        Play.UntilMenu("MenuEndMission", 1200);
    }

    // Nothing in this build shows MenuBuyGateLifeConfirm; shown here as the buy buttons show
    // theirs. OK asks the billing bridge for item 8; only the answer "8" adds the restorations.
    [Fact]
    public void BuyingTheGateRestorationAddsItOnlyWhenTheBillingAnswers()
    {
        PlayFast();
        int count = GamePlay.GateRestorationCount, restored = 0;
        EventManager.OnRestoreGate += () => restored++;
        GamePlay.SwitchBillingPause();
        myGUI.ShowMenu("MenuBuyGateLifeConfirm");
        Play.Tap("BuyGateButtonOk");

        Assert.Contains(Play.BridgeCalls("BillingReq"), c => c.Contains(", 8, Main)"));
        Assert.Equal(count, GamePlay.GateRestorationCount);
        Assert.False(GamePlay.IsPaused() || Player.IsMenuActive("MenuBuyGateLifeConfirm"));

        GameObject.Find("Main").SendMessage("OnCallback", "8");
        Assert.Equal(count + 2, GamePlay.GateRestorationCount);
        Assert.Equal(1, restored);
        Assert.Empty(Play.Errors);
    }

    // Quit asks first; No stays, OK saves and goes back to the mission menu.
    [Fact]
    public void QuittingTheMissionSavesAndReturnsToTheMenu()
    {
        PlayFast();
        Play.Tap("BuildMenuButtonQuit");
        Play.Tap("QuitMenuButtonNo");
        Play.Until(() => !Player.IsMenuActive("MenuQuit"), "quit menu closed");
        Assert.False(PlayerPrefs.HasKey("Slot1_Parts"));

        Play.Tap("BuildMenuButtonQuit");
        Play.Tap("QuitMenuButtonOk");
        Play.UntilMenu("MenuMissions");
        Assert.Equal("MainMenu", Player.Scene);
        Assert.True(PlayerPrefs.HasKey("Slot1_Parts"));
        Assert.Equal((int)GameState.Idle, Persist.GetValue<int>(SavedParam.LastGameState));
        Assert.Empty(Play.Errors);
    }

    // The end screen's retry reloads the mission at once; pressed in the quit menu during the
    // mission it asks through MenuRestart, whose OK does the same.
    [Fact]
    public void RetryLogsTheRetryAndReloadsTheMission()
    {
        Lose();
        Play.Tap("ButtonMenuEndMissionRetry");
        Play.UntilMenu("LevelInfoMenu");
        Assert.Equal("Map01Green", Player.Scene);
        Assert.Single(PluginCalls.Log, c => c.Contains("\"Game_Retry\"") && c.Contains("Level=\"Map01Green\""));

        Play.Tap("HUD_DummyButton");
        Play.Until(() => GamePlay.State == GameState.Playing, "the mission is played");
        Play.Tap("BuildMenuButtonQuit");
        Play.Tap("MenuQuit/ButtonMenuEndMissionRetry");
        Play.UntilMenu("MenuRestart");
        Assert.False(Player.IsMenuActive("MenuQuit"));
        Play.Tap("RestartMenuButtonOk");
        Play.UntilMenu("LevelInfoMenu");
        Assert.Equal(GameState.Idle, GamePlay.State);
        Assert.Equal(2, PluginCalls.Log.Count(c => c.Contains("\"Game_Retry\"")));
        Assert.Empty(Play.Errors);
    }

    // The help button opens the help screen, its close button closes it, and its reset
    // forgets the tutorial was seen, so the help screen comes back by itself.
    [Fact]
    public void HelpScreenOpensClosesAndResetBringsTheTutorialBack()
    {
        PlayFast();
        Play.Tap("ButtonHelp");
        Assert.True(TutorialController.HelpScreenActive);
        Play.Tap("ButtonHideHelpScreen");
        Assert.False(TutorialController.HelpScreenActive);

        Play.Tap("ButtonHelp");
        Play.Tap("ButtonResetTutorial");
        Play.Until(() => TutorialController.HelpScreenActive, "the tutorial shows again", 30);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialSeen"));
        Assert.Empty(Play.Errors);
    }

    // The music button in the sound options opens the device's music picker and mutes the
    // game.
    [Fact]
    public void DeviceMusicOpensThePickerAndMutesTheGame()
    {
        PlayFast();
        SoundManager sound = SoundManager.instance;
        Assert.NotEqual(0f, sound.background.GetVolume());
        Play.Tap("BuildMenuButtonSetting");
        Play.Tap("ButtonIPOD");

        Assert.Contains("MediaPlayerBinding.showMediaPicker()", PluginCalls.Log);
        Assert.All(new[] { sound.background, sound.fx, sound.speech }, c => Assert.Equal(0f, c.GetVolume()));
        Play.Until(() => !Player.IsMenuActive("MenuSoundGame"), "sound options closed");
    }

    // While paused the screenshot button captures the screen into persistentDataPath and
    // shows the share screen with the capture loaded and the score message in its text box, no
    // alert; the end screen's button opens it and back returns to the end screen.
    [Fact]
    public void ScreenshotShowsTheShareScreen()
    {
        PlayFast();
        Play.Tap("BuildMenuButtonPause");
        Play.Tap("BuildMenuButtonScreen");
        Play.UntilMenu("ScreenMenu");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screenshot.png")));
        Assert.Null(EtceteraAndroid.OpenDialog);
        Assert.Equal(Screen.width, Object.FindObjectsOfType<BuildMenuButtonScreen>()[0].imageScreen.mainTexture.width);
        Play.Wait(2);
        Assert.Equal(Strings.Get(540), MenuScreenshot.textToSend);
        Play.Tap("ScreenMenuButtonBack");
        Play.Until(() => !Player.IsMenuActive("ScreenMenu"), "share screen closed");

        Play.Tap("BuildMenuButtonPause");
        GamePlay.Lives = 1;
        Play.UntilMenu("MenuEndMission", 1200);
        Play.Tap("ButtonMenuEndMissionScreenshot");
        Play.UntilMenu("ScreenMenu");
        Assert.False(Player.IsMenuActive("MenuEndMission"));
        Play.Tap("ScreenMenuButtonBack");
        Play.UntilMenu("MenuEndMission");
    }

    // A texture that cannot be loaded answers its error only, not a texture too.
    [Fact]
    public void AFailedTextureLoadAnswersTheErrorOnly()
    {
        Play.Start();
        int loaded = 0, failed = 0;
        string missing = "file://" + Path.Combine(Application.persistentDataPath, "missing.png");
        GameObject.Find("Main").GetComponent<Main>().StartCoroutine(Const.TextureFromFileAtPath(missing, t => loaded++, e => failed++));
        Play.Wait(5);
        Assert.Equal(new[] { 0, 1 }, new[] { loaded, failed });
    }

    // The tweet button is locked and kept off screen on every wake: it cannot be tapped and
    // nothing is posted, even online.
    [Fact]
    public void TheLockedTweetButtonPostsNothing()
    {
        PlayFast();
        typeof(Main).GetProperty("ThereIsConnection").SetValue(null, true);
        Assert.NotNull(Player.Tap("BuildMenuButtonTwitter"));

        Assert.DoesNotContain(PluginCalls.Log, c => c.Contains("Twitter"));
        Assert.Empty(Play.Errors);
    }

    // All waves out, turrets having killed units, with lives left wins: stars, +3 skill
    // points on the first completion, progress saved; Continue plays the next mission.
    [Fact]
    public void WinningShowsTheEndScreenSavesProgressAndContinues()
    {
        Play.Start();
        Play.PlayGreenMission();
        Play.Wait(30);
        Play.Tap("BuildMenuButtonTime");
        Play.BuildMinigun(2, 9);
        Play.BuildMinigun(2, 7);
        Play.UntilMenu("MenuEndMission", 2400);
        Assert.Equal(GameState.Win, GamePlay.State);
        Assert.True(GamePlay.GameStatistics.missionStatistics.unitKillCounters.Sum() > 0);
        Assert.Equal(3, GamePlay.SkillManager.SkillPoints);

        Play.Tap("ButtonMenuEndMissionContinue");
        Play.UntilMenu("LevelInfoMenu");
        Assert.Equal("Map02Green", Player.Scene);
        // Read back from the save, which the new scene loaded again.
        Assert.Equal(2, GamePlay.GameProgress.GetStars(PlanetType.Planet1Green, 1));
        Assert.Equal(3, Persist.GetValue<int>(SavedParam.SkillPoints));
        Assert.Empty(Play.Errors);
    }

    // Lives run out as units reach the base: the end screen without Continue; Escape goes
    // back to the menu.
    [Fact]
    public void LosingShowsTheEndScreenAndEscapeGoesToTheMenu()
    {
        Lose();
        Assert.Equal(GameState.Loose, GamePlay.State);
        float yaw = CameraGame.Get().transform.eulerAngles.y;
        Play.Wait(10);
        Assert.NotEqual(yaw, CameraGame.Get().transform.eulerAngles.y); // the camera turns round the base
        Assert.Null(Player.Find("ButtonMenuEndMissionContinue"));
        Assert.Equal((int)GameState.Loose, Persist.GetValue<int>(SavedParam.LastGameState));

        Play.Tap("ButtonMenuEndMissionEscape");
        Play.UntilMenu("MenuMissions");
        Assert.Equal("MainMenu", Player.Scene);
        Assert.Empty(Play.Errors);
    }

    // Back in the menu after missions whose stars opened another (one star each for green
    // 1 and 2; mission 4 needs two), the notice lists it; the planets and back wait while it is
    // up, and OK hides it.
    [Fact]
    public void ContentUnlockedNoticeListsTheNewlyUnlockedMissions()
    {
        PlayFast();
        Play.UntilMenu("MenuEndMission", 2400);
        Play.Tap("ButtonMenuEndMissionContinue");
        Play.UntilMenu("LevelInfoMenu");
        Play.Tap("HUD_DummyButton");
        Play.Until(() => GamePlay.State == GameState.Playing, "the mission is played");
        Play.Tap("BuildMenuButtonTime");
        Play.UntilMenu("MenuEndMission", 4800);
        Play.Tap("ButtonMenuEndMissionEscape");
        Play.UntilMenu("MenuContentUnlocked");

        string text = Object.FindObjectsOfType<MenuContentUnlocked>()[0].GetComponentsInChildren<TextBox>()
            .Select(t => t.Text).Single(t => t != null && t.Contains(Strings.Get(201)));
        Assert.DoesNotContain(Strings.Get(203), text);
        Play.Tap("ButtonSkillsCancel");
        Play.Tap("PlanetGreen");
        Play.Tap("ButtonBackToMainMenu");
        Assert.Equal(new[] { "MenuContentUnlocked", "MenuPlanets", "MenuMissions" }, Player.ActiveMenus());
        Play.Tap("ButtonContentOk");
        Play.Until(() => !Player.IsMenuActive("MenuContentUnlocked"), "notice closed");
        Assert.Equal(new[] { "MenuPlanets", "MenuMissions" }, Player.ActiveMenus());
        Assert.Empty(Play.Errors);
    }

    // A new save gets the first-launch diamonds and bombs once.
    [Fact]
    public void FirstLaunchGrantsDiamondsAndBombsOnce()
    {
        string save = Play.Start();
        Assert.Equal(60, PlayerPrefs.GetInt(Const.Diamonds));
        Assert.Equal(2, PlayerPrefs.GetInt(Const.BombTimes));

        PlayerPrefs.SetInt(Const.Diamonds, 5);
        PlayerPrefs.Save();
        Play.Start(save);
        Assert.Equal(5, PlayerPrefs.GetInt(Const.Diamonds));
    }
}
