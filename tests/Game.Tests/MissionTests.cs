using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests;

/// <summary>
/// The player's jobs inside a mission (JOBS.md B3): green mission 1, briefing closed.
/// </summary>
public class MissionTests
{
    // G1: the briefing stops the game and disables the buttons; a tap ends it and the mission is played.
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

    // G2: a turret chosen, put on a tile and confirmed costs its price and stands there after the digger.
    [Fact]
    public void ABuiltTurretCostsItsPriceAndStandsOnTheChosenTile()
    {
        PlayMission();
        BuildMinigun();

        Assert.Equal(300 - 100, GamePlay.Money);
        Assert.Equal(Map.Tiles[1, 1].Center, TowerController.towerList.Single().myTransform.position);
        Assert.Empty(Play.Errors);
    }

    // G3: a tapped turret opens its menu; selling it pays its kit cost times the sell rate.
    [Fact]
    public void SellingASelectedTurretPaysBackPartOfItsCost()
    {
        PlayMission();
        BuildMinigun();

        Play.Tap("Collider");
        Play.UntilMenu("MenuUpgradeTurret");
        Play.Tap("ButtonSell");
        Play.Wait(30);

        Assert.Equal(300 - 100 + 60, GamePlay.Money);
        Assert.Empty(TowerController.towerList);
        Assert.False(Player.IsMenuActive("MenuUpgradeTurret"));
        Assert.Empty(Play.Errors);
    }

    // G4: a killed unit drops a tech box; tapping it adds its tech.
    [Fact]
    public void TappingADroppedTechBoxAddsTech()
    {
        PlayMission();
        Play.Until(() => UnitController.UnitCount > 0, "a unit comes", 1800);
        Play.Tap("BuildMenuButtonBomb");
        Play.Until(() => Player.Find("TechBox") != null, "a tech box dropped");

        // The bomb's tap left the build menu approving (MenuBuildTurret.ProcessTouch), and the
        // box ignores a tap then; that tap ends the approval.
        for (int taps = 0; taps < 2 && GamePlay.Tech == 0; taps++)
        {
            Play.Tap("TechBox");
        }

        Assert.Equal(1, GamePlay.Tech);
        Assert.Empty(Play.Errors);
    }

    // G5: the first wave starts when its indicator reaches the mark: units come.
    [Fact]
    public void TheFirstWaveStartsWithUnits()
    {
        PlayMission();
        Assert.Equal(0, UnitsWave.CurrentWave);

        Play.Until(() => UnitsWave.CurrentWave == 1, "the first wave starts", 1800);

        Assert.True(UnitController.UnitCount > 0);
        Assert.Empty(Play.Errors);
    }

    // G6: the pause button and Escape stop the game and show the pause panel; the button resumes it.
    [Fact]
    public void PauseStopsTimeAndShowsThePausePanelUntilResumed()
    {
        Play.Start();
        Play.PlayGreenMission();

        Play.Tap("BuildMenuButtonPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(OnScreen("BuildImagePaused"));

        Play.Tap("BuildMenuButtonPause");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(OnScreen("BuildImagePaused"));

        Play.Key("Escape");
        Assert.True(GamePlay.IsPaused());
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Play.Errors);
    }

    // G7: the time button switches between double and normal speed.
    [Fact]
    public void TheTimeButtonTogglesDoubleSpeed()
    {
        Play.Start();
        Play.PlayGreenMission();

        Play.Tap("BuildMenuButtonTime");
        Assert.Equal(2f, Time.timeScale);
        Play.Tap("BuildMenuButtonTime");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Play.Errors);
    }

    // G8: with FrenzyBase learned the frenzy button is shown and a tap starts a frenzy (nothing in
    // the game listens to it).
    [Fact]
    public void TheLearnedFrenzyButtonStartsAFrenzy()
    {
        Play.Start();
        Persist.SetValue("Skill_" + SkillTitle.FrenzyBase, 1); // a save with the skill learned
        GamePlay.SkillManager.Enable();
        Persist.Save();
        Play.PlayGreenMission();
        int started = 0;
        EventManager.FrenzyStarted += () => started++;

        Assert.True(OnScreen("ButtonFrenzy"));
        Play.Tap("ButtonFrenzy");

        Assert.Equal(1, started);
        Assert.Empty(Play.Errors);
    }

    // G9: the bomb spends a free charge and blasts every unit; fire and freeze cost 30 diamonds
    // each; with too few the diamond shop opens and the game waits for billing.
    [Fact]
    public void DiamondSkillsSpendChargesThenDiamondsThenOpenTheShop()
    {
        PlayMission();
        Play.Until(() => UnitController.UnitCount > 0, "a unit comes", 1800);

        Play.Tap("BuildMenuButtonBomb");
        Assert.Equal(0, UnitController.UnitCount);
        Assert.Equal(1, PlayerPrefs.GetInt(Const.BombTimes));
        Play.Tap("BuildMenuButtonFire");
        Play.Tap("BuildMenuButtonFreeze");
        Assert.Equal(0, PlayerPrefs.GetInt(Const.Diamonds));

        Play.Tap("BuildMenuButtonFire");
        Play.UntilMenu("MenuDiamondShop");
        Assert.Equal(1, PlayerPrefs.GetInt(Const.gameshop));
        Assert.True(GamePlay.IsBillingPaused());
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Play.Errors);
    }

    // G10: a life bought with diamonds is saved; No on another offer closes it and takes nothing.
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
    /// Plays green mission 1 on a map that holds, as a scene would, a 3x3 buildable plateau
    /// around the base, with the units coming from x = 8 into view.
    /// </summary>
    private static void PlayMission()
    {
        Play.Start();
        Map map = GameStart.Prefabs.Map.GetComponent<Map>();
        map.MapWidth = 3;
        map.MapLength = 3;
        map.Terrain = Enumerable.Repeat(TerrainType.Plato | TerrainType.Buildable, 9).ToArray();
        map.LandscapePrefab = EngineHost.Prefab("Landscape");
        map.BaseRadarRadius = 5;
        map.RallyPosition = new Vector3(1.5f, 0, 1.5f);
        map.SpawnPosition = new Vector3(8, 0, 0);
        Play.PlayGreenMission();
    }

    /// <summary>
    /// The minigun button, a tap on tile (1, 1), OK; then the digger's second.
    /// </summary>
    private static void BuildMinigun()
    {
        Play.Tap("BuildMenuButtonItem1");
        Vector3 point = CameraGame.Get().WorldToScreenPoint(Map.Tiles[1, 1].Center);
        EngineHost.QueueTouch(new Vector2(point.x, point.y), TouchPhase.Began);
        Play.Wait(1);
        EngineHost.QueueTouch(new Vector2(point.x, point.y), TouchPhase.Ended);
        Play.Wait(1 + Player.FramesAfterInput);
        Assert.True(OnScreen("BuildMenuButtonOk"));
        Play.Tap("BuildMenuButtonOk");
        Assert.Empty(TowerController.towerList);
        Play.Until(() => TowerController.towerList.Count == 1, "the turret stands", 90);
    }

    private static bool OnScreen(string name)
    {
        Vector3 point = Player.ScreenPoint(Player.Find(name));
        return point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
    }
}
