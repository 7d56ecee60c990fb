using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests;

/// <summary>
/// The player's jobs inside a mission: green mission 1, briefing closed.
/// </summary>
public class MissionTests
{
    // The briefing stops the game and disables the buttons; a tap ends it and the mission is played.
    [Fact]
    public void TheBriefingHoldsTheButtonsUntilATapStartsTheMission()
    {
        Play.Start();
        PlayerPrefs.SetInt("TutorialSeen", 1);
        Play.StartGreenMission();
        Assert.True(ButtonBase.AreButtonsDisabled);
        Assert.Equal(0f, Time.timeScale);

        Play.Tap("BuildMenuButtonBomb");
        Play.Until(() => GamePlay.State == GameState.Playing, "the mission is played");

        Assert.Equal(2, PlayerPrefs.GetInt(Const.BombTimes));
        Assert.False(Player.IsMenuActive("LevelInfoMenu"));
        Assert.False(ButtonBase.AreButtonsDisabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Play.Errors);
    }

    // A turret chosen, put on a tile and confirmed costs its price and stands there after the
    // digger, also across the road from another; each turret costs more, and without the money
    // the build is refused: no OK is offered.
    [Fact]
    public void ABuiltTurretCostsItsPriceAndStandsOnTheChosenTile()
    {
        PlayMission();
        Play.BuildMinigun(0, 5);
        Assert.Equal(300 - 100, GamePlay.Money);
        Assert.Equal(Map.Tiles[0, 5].Center, TowerController.towerList.Single().myTransform.position);

        Play.BuildMinigun(2, 5);
        Assert.Equal(300 - 100 - 105, GamePlay.Money);
        Play.Tap("BuildMenuButtonItem1");
        Assert.Null(Player.TapCell(0, 3));
        Assert.NotNull(Player.Tap("BuildMenuButtonOk"));
        Play.Wait(60);
        Assert.Equal(2, TowerController.towerList.Count);
        Assert.Equal(300 - 100 - 105, GamePlay.Money);
        Assert.Empty(Play.Errors);
    }

    // The build menu offers OK and Cancel only for a chosen turret: not in selection, not after
    // Cancel; a turret dragged over the map is put where the finger is lifted.
    [Fact]
    public void OkAndCancelAreOfferedOnlyForAChosenTurretWhereTheFingerIsLifted()
    {
        PlayMission();
        Assert.NotNull(Player.Tap("BuildMenuButtonOk"));
        Assert.NotNull(Player.Tap("BuildMenuButtonCancel"));
        Play.Tap("BuildMenuButtonItem1");
        Assert.Null(Player.TapCell(0, 5));
        Play.Tap("BuildMenuButtonCancel");
        Assert.Null(Player.TapCell(0, 5));
        Assert.NotNull(Player.Tap("BuildMenuButtonOk"));

        Play.Tap("BuildMenuButtonItem1");
        Vector2 road = CameraGame.Get().WorldToScreenPoint(Map.Tiles[1, 6].Center);
        Vector2 plateau = CameraGame.Get().WorldToScreenPoint(Map.Tiles[2, 6].Center);
        EngineHost.QueueTouch(road, TouchPhase.Began);
        EngineHost.Step(1);
        EngineHost.QueueTouch(new Touch { position = plateau, deltaPosition = plateau - road, phase = TouchPhase.Moved });
        EngineHost.Step(1);
        EngineHost.QueueTouch(plateau, TouchPhase.Ended);
        Play.Wait(5);
        Play.Tap("BuildMenuButtonOk");
        Play.Until(() => TowerController.towerList.Count == 1, "the turret stands", 90);
        Assert.Equal(Map.Tiles[2, 6].Center, TowerController.towerList.Single().myTransform.position);
        Assert.Equal(300 - 100, GamePlay.Money);
        Assert.Empty(Play.Errors);
    }

    // A tapped turret opens its menu; with the experience it is promoted, with money and tech
    // (bought here with diamonds) upgraded to another turret, and sold for its kit cost times the
    // sell rate.
    [Fact]
    public void ASelectedTurretIsPromotedUpgradedAndSold()
    {
        PlayMission();
        Play.Tap("BuildMenuButtonBuyMoney");
        Play.Tap("BuyMoneyButtonOk");
        Play.Tap("BuildMenuButtonBuyResource");
        Play.Tap("BuyResourceButtonOk");
        Play.BuildMinigun(2, 9);
        ShootController gun = TowerController.towerList.Single().Shoot;
        Play.Tap("BuildMenuButtonTime");
        Play.Until(() => gun.Ranking.canPromote(), "the experience to promote", 3600);

        Play.Tap("Collider");
        Play.UntilMenu("MenuUpgradeTurret");
        Assert.Null(Player.Find("Collider")); // behind the menu, out of a finger's reach
        int money = GamePlay.Money, tech = GamePlay.Tech;
        Play.Tap("ButtonPromote");
        Assert.Equal(1, gun.Ranking.CurrentKit);
        Assert.Equal(money - 60, GamePlay.Money);

        Play.Tap("ButtonUpgradeTear2");
        Play.Wait(30);
        Assert.Equal(XmlTagsUnitType.spark, TowerController.towerList.Single().Shoot.UnitType);
        Assert.Equal(money - 60 - 150, GamePlay.Money);
        Assert.Equal(tech - 3, GamePlay.Tech);

        Play.Tap("Collider");
        Play.UntilMenu("MenuUpgradeTurret");
        money = GamePlay.Money;
        Play.Tap("ButtonSell");
        Play.Wait(30);
        Assert.Equal(money + (int)(250 * 0.6f), GamePlay.Money);
        Assert.Empty(TowerController.towerList);
        Assert.False(Player.IsMenuActive("MenuUpgradeTurret"));
        Assert.Empty(Play.Errors);
    }

    // The units the bomb kills drop tech boxes; each tap on one adds its tech. The mission is
    // begun as the README's is, the help screen closed by a tap.
    [Fact]
    public void TappingTheTechBoxesTheBombDropsAddsTech()
    {
        Play.Start();
        Play.StartGreenMission();
        Play.Tap("HUD_DummyButton");
        Play.Tap("ButtonHideHelpScreen");
        Play.Until(() => UnitController.UnitCount == 3, "the first wave's units", 1800);
        Play.Tap("BuildMenuButtonBomb");
        Assert.NotNull(Player.Find("TechBox#3"));
        for (int tap = 0; tap < 3; tap++)
        {
            Play.Tap("TechBox");
        }

        Assert.Equal(3, GamePlay.Tech);
        Assert.Empty(Play.Errors);
    }

    // A tech box on the road beside towers is tapped, not the tower behind it.
    [Fact]
    public void ATapOnATechBoxBesideATowerSelectsNoTower()
    {
        PlayMission();
        Play.BuildMinigun(0, 5);
        Play.BuildMinigun(0, 4);
        Play.Until(() => Player.Find("TechBox") is GameObject box && Player.OnScreen(box), "a tech box", 1800);
        Play.Tap("TechBox");

        Assert.Equal(1, GamePlay.Tech);
        Assert.False(Player.IsMenuActive("MenuUpgradeTurret"));
        Assert.Empty(Play.Errors);
    }

    // The first wave starts when its indicator reaches the mark: units come.
    [Fact]
    public void TheFirstWaveStartsWithUnits()
    {
        PlayMission();
        Assert.Equal(0, UnitsWave.CurrentWave);

        Play.Until(() => UnitsWave.CurrentWave == 1, "the first wave starts", 1800);

        Assert.True(UnitController.UnitCount > 0);
        Assert.Empty(Play.Errors);
    }

    // The pause button and Escape stop the game and show the pause panel; the button resumes it.
    [Fact]
    public void PauseStopsTimeAndShowsThePausePanelUntilResumed()
    {
        Play.Start();
        Play.PlayGreenMission();

        Play.Tap("BuildMenuButtonPause");
        Play.Wait(60);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(OnScreen("BuildImagePaused"));

        Play.Tap("BuildMenuButtonPause");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(OnScreen("BuildImagePaused"));
        Play.Until(() => OnScreen("BuildMenuButtonItem1"), "the turret buttons back", 30);

        Play.Key("Escape");
        Assert.True(GamePlay.IsPaused());
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Play.Errors);
    }

    // The time button switches between double and normal speed; while the game is paused it
    // does nothing.
    [Fact]
    public void TheTimeButtonTogglesDoubleSpeed()
    {
        Play.Start();
        Play.PlayGreenMission();
        Play.Tap("BuildMenuButtonPause");
        Play.Tap("BuildMenuButtonTime");
        Assert.Equal(0f, Time.timeScale);
        Play.Tap("BuildMenuButtonPause");
        Assert.Equal(1f, Time.timeScale);

        Play.Tap("BuildMenuButtonTime");
        Assert.Equal(2f, Time.timeScale);
        Play.Until(() => OnScreen("BuildMenuButtonItem1"), "the turret buttons back", 30);
        Play.Tap("BuildMenuButtonTime");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Play.Errors);
    }

    // With FrenzyBase learned the frenzy button is shown; a tap starts a frenzy, in which a
    // standing turret fires twice as fast (every 0.15 s, its kit's reload being 0.3 s).
    [Fact]
    public void TheLearnedFrenzyButtonMakesTurretsFireFaster()
    {
        Play.Start();
        Persist.SetValue("Skill_" + SkillTitle.FrenzyBase, 1); // a save with the skill learned
        GamePlay.SkillManager.Enable();
        Persist.Save();
        Play.PlayGreenMission();
        Play.BuildMinigun(2, 9);
        ShootController gun = TowerController.towerList.Single().Shoot;
        Play.Until(() => gun.Ranking.Experience > 0, "the turret shoots", 1800);
        Assert.True(ShortestShotGap(gun) >= 9);

        Assert.True(OnScreen("ButtonFrenzy"));
        Play.Tap("ButtonFrenzy");

        Assert.True(ShortestShotGap(gun) <= 5);
        Play.Until(() => OnScreen("BuildMenuButtonItem1"), "the turret buttons back", 30);
        Assert.Empty(Play.Errors);
    }

    // Fire costs 30 diamonds and makes a standing turret fire every 0.1 s; the bomb spends a
    // free charge and blasts every unit; freeze costs 30 diamonds; with too few the diamond shop
    // opens and the game waits for billing.
    [Fact]
    public void DiamondSkillsSpendChargesThenDiamondsThenOpenTheShop()
    {
        PlayMission();
        Play.BuildMinigun(2, 9);
        ShootController gun = TowerController.towerList.Single().Shoot;
        Play.Until(() => UnitController.UnitCount > 0, "a unit comes", 1800);

        Play.Tap("BuildMenuButtonBomb");
        Assert.Equal(0, UnitController.UnitCount);
        Assert.Equal(1, PlayerPrefs.GetInt(Const.BombTimes));
        float experience = gun.Ranking.Experience;
        Play.Until(() => gun.Ranking.Experience > experience, "the turret shoots the next unit");
        Play.Tap("BuildMenuButtonFire");
        Assert.True(ShortestShotGap(gun) <= 3);
        Play.Tap("BuildMenuButtonFreeze");
        Assert.Equal(0, PlayerPrefs.GetInt(Const.Diamonds));

        Play.Tap("BuildMenuButtonFire");
        Play.UntilMenu("MenuDiamondShop");
        Assert.Equal(1, PlayerPrefs.GetInt(Const.gameshop));
        Assert.True(GamePlay.IsBillingPaused());
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Play.Errors);
    }

    // A unit frozen and then killed comes back from the pool unfrozen and walks.
    [Fact]
    public void AFrozenUnitKilledComesBackUnfrozen()
    {
        PlayMission();
        Play.Until(() => UnitController.UnitCount > 0, "a unit comes", 1800);
        Play.Tap("BuildMenuButtonFreeze");
        Container frozen = UnitController.unitList.Single();
        Play.Tap("BuildMenuButtonBomb");
        Play.Until(() => UnitController.unitList.Contains(frozen), "the unit back from the pool", 300);

        Vector3 position = frozen.myTransform.position;
        Play.Wait(60);
        Assert.NotEqual(position, frozen.myTransform.position);
        Assert.Empty(Play.Errors);
    }

    // A life bought with diamonds is saved; No on another offer closes it and takes nothing.
    [Fact]
    public void BuyingALifeSpendsDiamondsAndSavesTheLives()
    {
        Play.Start();
        Play.PlayGreenMission();

        Play.Tap("BuildMenuButtonBuyLife");
        Play.UntilMenu("MenuBuyLifeConfirm");
        Play.Tap("BuyLifeButtonOk");
        Play.Tap("BuildMenuButtonBuyMoney");
        Play.UntilMenu("MenuBuyMoneyConfirm");
        Play.Tap("PopupButtonNo");

        Assert.False(Player.IsMenuActive("MenuBuyMoneyConfirm"));
        Assert.Equal(60 - 30, PlayerPrefs.GetInt(Const.Diamonds));
        Assert.Equal(300, GamePlay.Money);
        Assert.Equal(1f, Time.timeScale);
        Persist.LoadedAtLeastOneTime = false;
        Persist.LoadActualPersistSlot(GamePlay.Slot);
        Assert.Equal(20 + 5, Persist.GetValue<int>(SavedParam.Lives));
        Assert.Empty(Play.Errors);
    }

    /// <summary>
    /// Plays green mission 1 on the start's map.
    /// </summary>
    private static void PlayMission()
    {
        Play.Start();
        Play.PlayGreenMission();
    }

    /// <summary>
    /// The fewest frames between two shots of a turret (its experience rising) in the next second.
    /// </summary>
    private static int ShortestShotGap(ShootController gun)
    {
        int shortest = int.MaxValue, last = -1;
        float experience = gun.Ranking.Experience;
        for (int frame = 0; frame < 30; frame++)
        {
            Play.Wait(1);
            if (gun.Ranking.Experience > experience)
            {
                shortest = last < 0 ? shortest : System.Math.Min(shortest, frame - last);
                last = frame;
                experience = gun.Ranking.Experience;
            }
        }
        return shortest;
    }

    private static bool OnScreen(string name)
    {
        GameObject target = Player.Find(name);
        Assert.NotNull(target);
        return Player.OnScreen(target);
    }
}
