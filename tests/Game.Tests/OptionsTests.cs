using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests;

public class OptionsTests
{
    // Wins green mission 1 as the game does: its waves run out at ×2 speed with lives left.
    private static void WinGreenMission()
    {
        Play.PlayGreenMission();
        Play.Wait(30);
        Play.Tap("BuildMenuButtonTime");
        Play.Until(() => GamePlay.State == GameState.Win, "the mission is won", 2400);
        Play.UntilMenu("MenuEndMission");
    }

    private static void OpenOptions(string button)
    {
        Play.Tap("ButtonOptions");
        Play.Tap(button);
    }

    // The 3 points of a won mission go into the skill tree; Cancel keeps the save, Done saves.
    [Fact]
    public void SkillPointsFromAWinAreSpentAndSavedOnlyByDone()
    {
        string save = Play.Start();
        WinGreenMission();
        Play.Tap("ButtonMenuEndMissionEscape");
        Play.UntilMenu("MenuSkills");
        Play.Tap("ButtonOk");
        Assert.True(Player.IsMenuActive("MenuSkillsHelp"));
        Play.Tap("ButtonHide");
        Play.Tap("ButtonSkillsUp#1");
        Assert.Equal(2, GamePlay.SkillManager.SkillPoints);
        Play.Tap("ButtonSkillsCancel");
        Assert.True(Player.IsMenuActive("MenuMissions"));
        Assert.Empty(Play.Errors);

        Play.Start(save);
        Assert.Equal(3, GamePlay.SkillManager.SkillPoints);
        Assert.Equal(0, Persist.GetValue("Skill_DamageKinetic", 0));
        Play.Tap("ButtonNewGame");
        Play.Tap("ButtonSkillsMenu");
        Play.Tap("ButtonSkillsUp#1");
        Play.Tap("ButtonSkillsIPhone");
        Play.UntilMenu("MenuPlanets");

        Play.Start(save);
        Assert.Equal(2, Persist.GetValue<int>(SavedParam.SkillPoints));
        Assert.Equal(1, Persist.GetValue("Skill_DamageKinetic", 0));
        Assert.Empty(Play.Errors);
    }

    // The skill tree shown again within the second its content takes to fade out keeps its
    // new content, whose done button closes it again.
    [Fact]
    public void TheSkillTreeShownAgainAtOnceKeepsItsContent()
    {
        Play.Start();
        Play.Tap("ButtonNewGame");
        Play.Tap("ButtonSkillsMenu");
        Play.Tap("ButtonSkillsIPhone");
        Play.Tap("ButtonSkillsMenu");
        Play.Wait(60);
        Play.Tap("ButtonSkillsIPhone");
        Play.UntilMenu("MenuPlanets");
        Assert.Empty(Play.Errors);
    }

    // The options hub opens by its button or the Menu key; OK and Escape go back.
    [Fact]
    public void OptionsOpenAndCloseToTheMainMenu()
    {
        Play.Start();
        OpenOptions("OptionsMainButtonOk");
        Assert.True(Player.IsMenuActive("MenuMain"));
        Play.Key("Menu");
        Assert.True(Player.IsMenuActive("OptionsMain"));
        Play.Key("Escape");
        Assert.True(Player.IsMenuActive("MenuMain"));
        Assert.False(Player.IsMenuActive("OptionsMain"));
        Assert.Empty(Play.Errors);
    }

    // Volumes set in the menu (shown as a percentage) and in a mission reach the channels and
    // come back after a restart.
    [Fact]
    public void VolumesSetInMenuAndGameAreKeptAfterARestart()
    {
        string save = Play.Start();
        OpenOptions("ButtonSounds");
        Play.Tap("ButtonSoundFxIncrese");
        Play.Tap("ButtonLampSoundMusic#2");
        Assert.Contains("20 %", Player.Texts().Single(m => m.Key == "OptionsSound").Value);
        Assert.Equal(6f / 11, SoundManager.instance.speech.GetVolume(), 4);
        Assert.Equal(2f / 11, Persist.GetValue(SavedParam.MusicVolume.ToString(), 0f), 4);

        Play.Start(save);
        Assert.Equal(6f / 11, SoundManager.instance.fx.GetVolume(), 4);
        Assert.Equal(2f / 11, SoundManager.instance.background.GetVolume(), 4);
        Play.PlayGreenMission();
        Play.Tap("BuildMenuButtonSetting");
        Play.Tap("MenuSoundGame/ButtonSoundMusicMute");
        Assert.Equal(0f, SoundManager.instance.background.GetVolume());

        Play.Start(save);
        Assert.Equal(0f, SoundManager.instance.background.GetVolume());
        Assert.Equal(6f / 11, SoundManager.instance.stackedFx.GetVolume(), 4);
        Assert.Empty(Play.Errors);
    }

    // The graphics choice is written to PlayerPrefs IsLightVersion and relocks the buttons.
    [Fact]
    public void GraphicsQualityIsSavedAsIsLightVersion()
    {
        Play.Start();
        OpenOptions("ButtonGraphics");
        Play.Tap("OptionsGraphicsNormal");
        Assert.Equal(0, PlayerPrefs.GetInt("IsLightVersion", -1));
        Assert.Equal(ButtonState.Up, Player.Find("OptionsGraphicsHigh").GetComponent<ButtonBase>().State);
        Play.Tap("OptionsGraphicsHigh");
        Assert.Equal(1, PlayerPrefs.GetInt("IsLightVersion", -1));
        Play.Key("Escape");
        Assert.True(Player.IsMenuActive("OptionsMain"));
        Assert.Empty(Play.Errors);
    }

    // A language button saves Lang and reloads the menu scene in that language.
    [Fact]
    public void ChangingTheLanguageReloadsTheMenuInIt()
    {
        string save = Play.Start();
        OpenOptions("ButtonLanguage");
        Play.Tap("ButtonLangRu");
        Play.UntilMenu("MenuMain");
        Assert.Equal("Выкл.", Strings.Get(25));

        Play.Start(save);
        Assert.Equal("Ru", Persist.GetValue<string>(SavedParam.Lang));
        Assert.Equal(Lang.Ru, Strings.Language);
        Assert.Empty(Play.Errors);
    }

    // Another slot starts its own save; clearing a slot erases its progress and save.
    [Fact]
    public void SlotsArePickedAndCleared()
    {
        string save = Play.Start();
        WinGreenMission();
        Play.Start(save);
        OpenOptions("ButtonProfiles");
        Play.Tap("ButtonGameSlot2");
        Play.UntilMenu("MenuMain");
        Assert.Equal(PersistSlot.Slot2, GamePlay.Slot);
        Assert.Equal(2, PlayerPrefs.GetInt("Slot"));
        Assert.Equal(0, GamePlay.SkillManager.SkillPoints);

        OpenOptions("ButtonProfiles");
        Assert.Equal(1, PlayerPrefs.GetInt("Progress_Slot1"));
        Play.Tap("ButtonClearSlot1");
        Assert.False(PlayerPrefs.HasKey("Progress_Slot1"));
        Play.Tap("ButtonGameSlot1");
        Play.UntilMenu("MenuMain");
        Assert.Equal(PersistSlot.Slot1, GamePlay.Slot);
        Assert.Equal(0, GamePlay.SkillManager.SkillPoints);
        Assert.Equal(0, GamePlay.GameProgress.GetTotalStars());
        Assert.Empty(Play.Errors);
    }

    // Credits after the congratulations (they scroll to the end) and from the main menu
    // (Escape). The congratulations follow a win on the last black mission (45 stars): the test
    // shows them as myGUI.Init does then.
    [Fact]
    public void CreditsReturnToTheMainMenu()
    {
        Play.Start();
        myGUI.HideMenu("MenuMain");
        myGUI.ShowMenu("MenuCongratulations");
        Play.Tap("ButtonCongratulationsOk");
        Assert.True(Player.IsMenuActive("MenuCredits"));
        Assert.Equal(CreditsPreceeder.MenuCongratulations, MenuCredits.Preceeder);
        Play.UntilMenu("MenuMain", 600);

        Play.Tap("MenuMain/ButtonShowMenu");
        Assert.True(Player.IsMenuActive("MenuCredits"));
        Play.Key("Escape");
        Assert.True(Player.IsMenuActive("MenuMain"));
        Assert.False(Player.IsMenuActive("MenuCredits"));
        Assert.Empty(Play.Errors);
    }

    // On Android the leaderboards button is locked: a tap opens nothing.
    [Fact]
    public void LeaderboardsAreLockedOnAndroid()
    {
        Play.Start();
        OpenOptions("ButtonLeaderBoards");
        Assert.Equal(ButtonState.Locked, Player.Find("ButtonLeaderBoards").GetComponent<ButtonBase>().State);
        Assert.DoesNotContain(PluginCalls.Log, c => c.StartsWith("GameCenterBinding"));
        Assert.True(Player.IsMenuActive("OptionsMain"));
    }

    // The mail button opens a feedback mail, hides its bubble for good and logs MailFeedback.
    [Fact]
    public void FeedbackMailOpensAMailtoLink()
    {
        Play.Start();
        OpenOptions("BuildMenuButtonMail");
        Assert.StartsWith("mailto:" + Const.AndroidEmailToSend, Assert.Single(EngineHost.OpenedUrls));
        Assert.True(PlayerPrefs.HasKey("mail_bubble_pushed"));
        Assert.Contains(PluginCalls.Log, c => c.StartsWith("FlurryBinding.logEvent(\"MailFeedback\""));
        Assert.Empty(Play.Errors);
    }

    // More games exits through the bridge (exitforct); the "Facebook" button asks for moreGame.
    [Fact]
    public void MoreGamesButtonsCallTheBridge()
    {
        Play.Start();
        Play.Tap("MoreGamesButton");
        Assert.Single(Play.BridgeCalls("exitforct"));
        Play.Tap("BuildMenuButtonFacebook");
        Assert.Single(Play.BridgeCalls("moreGame"));
        Assert.True(Player.IsMenuActive("MenuMain"));
        Assert.Empty(Play.Errors);
    }

    // This build (ct_support) never shows MenuQuitGame: more games hands the exit to the
    // bridge, whose exit dialog's OK answers "102", which quits; Cancel stays. The quit menu (shown
    // as MoreGamesButton would without the bridge): No goes back to MenuMain, OK quits.
    [Fact]
    public void QuittingGoesThroughTheBridgeOrTheQuitDialog()
    {
        Play.Start();
        Play.Tap("MoreGamesButton");
        Assert.False(Player.IsMenuActive("MenuQuitGame"));
        Play.Answer("Cancel");
        Assert.False(EngineHost.QuitRequested);
        Play.Tap("MoreGamesButton");
        Play.Answer("OK");
        Assert.True(EngineHost.QuitRequested);

        Play.Start();
        myGUI.HideMenu("MenuMain");
        myGUI.ShowMenu("MenuQuitGame");
        Play.Tap("quitgamePopupButtonNo");
        Assert.True(Player.IsMenuActive("MenuMain"));
        Assert.False(EngineHost.QuitRequested);
        myGUI.ShowMenu("MenuQuitGame");
        Play.Tap("quitgamepopupButtonOk");
        Assert.True(EngineHost.QuitRequested);
        Assert.Empty(Play.Errors);
    }
}
