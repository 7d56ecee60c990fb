using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests;

public class MenuTests
{
    // Back in the menu after a win on an even mission, the review prompt opens and the new
    // skill points choose MenuSkills as the first menu.
    [Fact]
    public void AWinOnAnEvenMissionAsksForAReviewBackInTheMenu()
    {
        Play.Start();
        Play.PlayGreenMission(2);
        Play.Wait(60);
        Play.Tap("BuildMenuButtonTime");
        Play.Until(() => GamePlay.State == GameState.Win, "the mission is won", 2400);

        Play.Tap("ButtonMenuEndMissionEscape");
        Play.UntilMenu("MenuSkills");

        Assert.Equal(EtceteraAndroid.DialogKind.Review, EtceteraAndroid.OpenDialog.Kind);
        Assert.Equal(Strings.Get(520), EtceteraAndroid.OpenDialog.Title);
        Assert.Empty(Play.Errors);
    }

    // Main.LoadLevel takes a green mission through the Loader scene; a red one on a fresh save
    // shows MenuPurchase instead.
    [Fact]
    public void LoadLevelPassesTheLoaderButStopsAtAnUnboughtPlanet()
    {
        Play.Start();
        Main.LoadLevel("Map01Red");
        Play.Wait(5);
        Assert.Equal("MainMenu", Player.Scene);
        Assert.True(Player.IsMenuActive("MenuPurchase"));

        Main.LoadLevel("Map01Green");
        Assert.Equal("Loader", Player.Scene);
        Play.UntilMenu("LevelInfoMenu");
        Assert.Equal("Map01Green", Player.Scene);
        Assert.Empty(Play.Errors);
    }

    // A mission quit from its menu is saved; at the next start Play offers MenuLoadGame, and
    // OK resumes that mission with its saved money.
    [Fact]
    public void PlayResumesTheMissionSavedOnQuit()
    {
        string folder = QuitAMissionAfterBuyingMoney(out int money);
        Play.Start(folder);

        Play.Tap("ButtonPlay");
        Play.Tap("ButtonLoadGameOk");
        Play.UntilMenu("LevelInfoMenu");

        Assert.Equal("Map02Green", Player.Scene);
        Assert.False(GamePlay.IsNewGame);
        Assert.Equal(money, GamePlay.Money);
        Assert.Empty(Play.Errors);
    }

    // New game over a saved game opens the planets (no load dialog), and its mission starts
    // with the starting money, not the saved money.
    [Fact]
    public void NewGameStartsAfreshOverASavedGame()
    {
        string folder = QuitAMissionAfterBuyingMoney(out _);
        Play.Start(folder);

        Play.Tap("ButtonNewGame");
        Assert.True(Player.IsMenuActive("MenuPlanets"));
        Assert.False(Player.IsMenuActive("MenuLoadGame"));
        Play.Tap("ButtonSelect");
        Play.Tap("TriggerButtonMission2");
        Play.UntilMenu("LevelInfoMenu");

        Assert.Equal((int)GameSettings.settings.system.starting_money, GamePlay.Money);
    }

    // A tap on a planet turns the ring to it and a second tap opens its missions; a swipe
    // turns the ring to another planet, whose missions ButtonSelect opens.
    [Fact]
    public void PlanetsAreChosenByTapAndBySwipe()
    {
        Play.Start();
        Play.Tap("ButtonNewGame");
        Play.Tap("PlanetRed");
        Play.Wait(60);
        Play.Tap("PlanetRed");
        Play.UntilMenu("MenuMissions");
        Assert.Equal(PlanetType.Planet2Red, GamePlay.LastSelectedPlanet);

        Play.Wait(30);
        Play.Key("Escape");
        Play.UntilMenu("MenuPlanets");
        Play.Wait(30);
        Player.Swipe(-300);
        Play.Wait(60);
        Play.Tap("ButtonSelect");
        Play.UntilMenu("MenuMissions");

        Assert.NotEqual(PlanetType.Planet2Red, GamePlay.LastSelectedPlanet);
        Assert.Empty(Play.Errors);
    }

    // A locked mission button does not start its mission; an open one loads its scene.
    [Fact]
    public void AnOpenMissionStartsAndALockedOneDoesNot()
    {
        Play.Start();
        Play.Tap("ButtonNewGame");
        Play.Tap("ButtonSelect");

        Play.Tap("TriggerButtonMission4");
        Assert.Equal("MainMenu", Player.Scene);
        Assert.True(Player.IsMenuActive("MenuMissions"));

        Play.Tap("TriggerButtonMission3");
        Play.UntilMenu("LevelInfoMenu");
        Assert.Equal("Map03Green", Player.Scene);
        Assert.Equal(3, GamePlay.MissionIndex);
        Assert.Empty(Play.Errors);
    }

    // After a resume: a mission picked from the list once the resumed one was quit starts
    // afresh, with the starting money, not the resumed mission's.
    [Fact]
    public void AMissionPickedAfterAResumedOneStartsAfresh()
    {
        string folder = QuitAMissionAfterBuyingMoney(out _);
        Play.Start(folder);
        Play.Tap("ButtonPlay");
        Play.Tap("ButtonLoadGameOk");
        Play.Tap("HUD_DummyButton");
        Play.Until(() => GamePlay.State == GameState.Playing, "the mission is played");
        Play.Tap("BuildMenuButtonQuit");
        Play.Tap("QuitMenuButtonOk");
        Play.Tap("TriggerButtonMission3");
        Play.UntilMenu("LevelInfoMenu");

        Assert.Equal("Map03Green", Player.Scene);
        Assert.Equal((int)GameSettings.settings.system.starting_money, GamePlay.Money);
        Assert.Empty(Play.Errors);
    }

    // One back key goes one step: a menu put away (the purchases) does not answer it on the
    // graphics options, and back on the missions after a mission gives the planets, each time
    // (the planets, shown by that key press, answer it only from the next frame).
    [Fact]
    public void TheBackKeyGoesOneStep()
    {
        Play.Start();
        Play.Tap("ButtonPurchase");
        Play.Wait(60);
        Play.Key("Escape");
        Play.UntilMenu("MenuMain");
        Play.Tap("ButtonOptions");
        Play.Tap("ButtonGraphics");
        Play.Until(() => Player.Find("OptionsGraphicsBack") != null, "the graphics options shown");
        Play.Key("Escape");
        Play.Wait(60);
        Assert.Equal(new[] { "OptionsMain" }, Player.ActiveMenus());

        Play.Start();
        Play.PlayGreenMission();
        Play.Tap("BuildMenuButtonQuit");
        Play.Tap("QuitMenuButtonOk");
        Play.UntilMenu("MenuMissions");
        Play.Wait(30);
        Play.Key("Escape");
        Play.Wait(60);
        Assert.Equal(new[] { "MenuPlanets" }, Player.ActiveMenus());
        Play.Tap("ButtonSelect");
        Play.UntilMenu("MenuMissions");
        Play.Wait(30);
        Play.Key("Escape");
        Play.Wait(60);
        Assert.Equal(new[] { "MenuPlanets" }, Player.ActiveMenus());
    }

    // The options arm, put away with its menu, gives its parts and their frame pieces back
    // and takes them again on the next show, and its content still comes.
    [Fact]
    public void TheRobotArmReusesItsPartsAndBringsItsContent()
    {
        Play.Start();
        for (int i = 0; i < 2; i++)
        {
            Play.Tap("ButtonOptions");
            Play.Tap("ButtonGraphics");
            Play.Tap("OptionsGraphicsBack");
            Play.Tap("OptionsMainButtonOk");
        }
        Play.Tap("ButtonOptions");
        RobotHand hand = Hand("OptionsHand");
        Assert.Single(Object.FindObjectsOfType<RobotHandBasePart>(), p => p.transform.IsChildOf(hand.transform));
        Assert.Single(Object.FindObjectsOfType<RobotHandContentHolderPart>(), p => p.transform.IsChildOf(hand.transform));

        RobotHandContentHolderPart holder = hand.GetComponentInChildren<RobotHandContentHolderPart>();
        Play.Tap("OptionsMainButtonOk");
        Play.Wait(200);
        Assert.Single(holder.GetComponentsInChildren<Container>()); // its frame pieces went back to the pool
        Play.Tap("ButtonOptions");
        Play.Tap("ButtonSounds");
        Assert.True(Player.IsMenuActive("OptionsSound"));
        Assert.Empty(Play.Errors);
    }

    // The stars arm of the planets tells once that its holder slid out and once that it slid
    // back in.
    [Fact]
    public void TheRobotArmTellsOnceThatItsHolderSlid()
    {
        Play.Start();
        Play.Tap("ButtonNewGame");
        RobotHandContentHolderPart holder = Hand("StarsHand").GetComponentInChildren<RobotHandContentHolderPart>();
        int outs = 0, ins = 0;
        holder.SlidedOut += (s, e) => outs++;
        holder.SlidedIn += (s, e) => ins++;
        Play.Wait(120);
        Play.Tap("ButtonSelect");
        Play.Wait(120);
        Assert.Equal(1, outs);
        Assert.Equal(1, ins);
    }

    // The thanks arm of the donate screen stops its sparks when hidden mid-slide.
    [Fact]
    public void TheRobotArmStopsItsSparksWhenHiddenMidSlide()
    {
        Play.Start();
        Play.Tap("ButtonNewGame");
        Play.Tap("ButtonByuStars");
        Play.Wait(15);
        Play.Key("Escape");
        Play.Wait(90);
        RobotHand hand = Hand("ThanksHand");
        Assert.False(hand.GetComponentInChildren<ParticleEmitter>().emit);
        Assert.Empty(Play.Errors);
    }

    private static RobotHand Hand(string name)
    {
        return Object.FindObjectsOfType<RobotHand>().Single(h => h.name == name + "(Clone)");
    }

    /// <summary>
    /// Plays green mission 2 on a new save, buys money in it and quits it to the menu, which
    /// shows the missions again; returns the save's folder and the money at the quit.
    /// </summary>
    private static string QuitAMissionAfterBuyingMoney(out int money)
    {
        string folder = Play.Start();
        Play.PlayGreenMission(2);
        Play.Tap("BuildMenuButtonBuyMoney");
        Play.Tap("BuyMoneyButtonOk");
        money = GamePlay.Money;
        Play.Tap("BuildMenuButtonQuit");
        Play.Tap("QuitMenuButtonOk");
        Play.UntilMenu("MenuMissions");
        Assert.True(money > (int)GameSettings.settings.system.starting_money);
        return folder;
    }
}
