using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using SA.Android.SDK.Monetization;
using UnityEngine;
using Xunit;

namespace Game.Tests;

/// <summary>
/// The rules and error paths the jobs rest on: save slots, purchases and their callbacks,
/// progress, skills, prices, victory, the purchase gate and diamond spending.
/// </summary>
public class RulesTests
{
    private static readonly string[] PlanetKeys = { "RedPlanet", "BrownPlanet", "BlackPlanet", "AllPlanets" };

    private static readonly List<SkillTarget> Kinetic = new List<SkillTarget> { SkillTarget.Kinetic };

    private static void Callback(string code)
    {
        GameObject.Find("Main").SendMessage("OnCallback", code);
        Play.Wait(5);
    }

    private static int Diamonds
    {
        get { return PlayerPrefs.GetInt(Const.Diamonds); }
    }

    // Persist: a saved value survives a restart in its slot and is absent from another slot.
    [Fact]
    public void PersistValueSurvivesRestartInItsSlotOnly()
    {
        string folder = Play.Start();
        Persist.SetValue("Rule", 7);
        Persist.SetValue("RuleS", "a\tb\nc");
        Persist.Save();

        Play.Start(folder);
        Assert.Equal(7, Persist.GetValue<int>("Rule"));
        Assert.Equal("a\tb\nc", Persist.GetValue<string>("RuleS"));
        Persist.LoadActualPersistSlot(PersistSlot.Slot2);
        Assert.False(Persist.HasKey("Rule"));
    }

    // Persist: DeletePersistSlot erases its own slot only, in storage and in memory.
    [Fact]
    public void DeletePersistSlotErasesOnlyItsSlot()
    {
        string folder = Play.Start();
        Persist.SetValue("Rule", 1);
        Persist.Save();
        Persist.LoadActualPersistSlot(PersistSlot.Slot2);
        Persist.SetValue("Rule", 2);
        Persist.Save();
        Persist.LoadActualPersistSlot(PersistSlot.Slot1);
        Persist.DeletePersistSlot(PersistSlot.Slot2);
        Assert.Equal(1, Persist.GetValue<int>("Rule"));
        PlayerPrefs.Save();

        Play.Start(folder);
        Assert.Equal(1, Persist.GetValue<int>("Rule"));
        Persist.LoadActualPersistSlot(PersistSlot.Slot2);
        Assert.False(Persist.HasKey("Rule"));
    }

    // Persist: Save raises onBeforeSave, whose values are written, before onAfterSave.
    [Fact]
    public void SaveRaisesBeforeSaveThenAfterSave()
    {
        string folder = Play.Start();
        var order = new List<string>();
        EventManager.onBeforeSave += () => { order.Add("before"); Persist.SetValue("Rule", 1); };
        EventManager.onAfterSave += () => order.Add("after");
        Persist.Save();
        Assert.Equal(new[] { "before", "after" }, order);

        Play.Start(folder);
        Assert.Equal(1, Persist.GetValue<int>("Rule"));
    }

    // Persist: a value longer than Const.PersistCapacity is split into parts and comes back whole;
    // a shorter save drops the parts no longer used.
    [Fact]
    public void LongValueSplitByPersistCapacityComesBackWhole()
    {
        string folder = Play.Start();
        string text = string.Concat(Enumerable.Range(0, Const.PersistCapacity).Select(i => (char)('a' + i % 26) + "\u00e9"));
        Persist.SetValue("Rule", text);
        Persist.Save();
        int parts = PlayerPrefs.GetInt("Slot1_Parts");
        Assert.True(parts > 2);

        Play.Start(folder);
        Assert.Equal(text, Persist.GetValue<string>("Rule"));
        Persist.SetValue("Rule", "short");
        Persist.Save();
        Assert.False(PlayerPrefs.HasKey("Slot1_" + (parts - 1)));
        Play.Start(folder);
        Assert.Equal("short", Persist.GetValue<string>("Rule"));
    }

    // Purchases: green is always open, the others locked on a fresh save; a saved planet key
    // (the planet's or its product's) opens that planet only, AllPlanets opens all.
    [Theory]
    [InlineData(null, PlanetType.Planet1Green, 1)]
    [InlineData("Planet2Red", PlanetType.Planet2Red, 2)]
    [InlineData("BrownPlanet", PlanetType.Planet3Brown, 2)]
    [InlineData("AllPlanets", PlanetType.Planet4Black, 4)]
    public void SavedPlanetKeysOpenTheirPlanets(string key, PlanetType planet, int open)
    {
        Play.Start();
        if (key != null)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        Assert.True(PurchaseManager.IsPlanetPurchased(planet));
        Assert.Equal(open, Enum.GetValues<PlanetType>().Count(PurchaseManager.IsPlanetPurchased));
    }

    // Purchases: a product the Google Play wrapper reports owned opens its planet, remembered.
    [Fact]
    public void OwnedProductOfTheWrapperOpensItsPlanet()
    {
        Play.Start();
        MonetizationPlugin.MarkOwnedForTest("td.ds.brown_planet");
        try
        {
            Assert.True(PurchaseManager.IsPlanetPurchased(PlanetType.Planet3Brown));
            Assert.False(PurchaseManager.IsPlanetPurchased(PlanetType.Planet2Red));
        }
        finally
        {
            MonetizationPlugin.MarkOwnedForTest("td.ds.brown_planet", false);
        }
        Assert.True(PurchaseManager.IsPlanetPurchased(PlanetType.Planet3Brown));
    }

    // OnCallback "0" and "2": the diamond packs add to the saved diamonds.
    [Theory]
    [InlineData("0", 20)]
    [InlineData("2", 180)]
    public void DiamondCallbacksAddDiamonds(string code, int added)
    {
        Play.Start();
        int before = Diamonds;
        Callback(code);
        Assert.Equal(before + added, Diamonds);
    }

    // OnCallback "5"-"7": the saved planet keys, the donation counter and skill points the code
    // gives ("5" sets BrownPlanet and counts BlackPlanet), then the menu scene is loaded again.
    [Theory]
    [InlineData("5", "BrownPlanet", "BlackPlanet", 36)]
    [InlineData("6", "BlackPlanet", "BlackPlanet", 66)]
    [InlineData("7", "RedPlanet BrownPlanet BlackPlanet AllPlanets", "AllPlanets", 66)]
    public void PlanetCallbacksSaveTheirKeysAndReload(string code, string keys, string donated, int points)
    {
        Play.Start();
        GameObject main = GameObject.Find("Main");
        Callback(code);
        Play.Until(() => main == null && GameObject.Find("Main") != null, "the menu scene reloaded");
        Play.Wait(GameStart.StartFrames);
        foreach (string key in PlanetKeys)
        {
            Assert.Equal(keys.Contains(key) ? 1 : 0, PlayerPrefs.GetInt(key));
        }
        Assert.Equal(1, PlayerPrefs.GetInt(Const.DonateKey + donated));
        Assert.Equal(points, GamePlay.SkillManager.SkillPoints);
        Assert.Equal("MainMenu", Player.Scene);
        Assert.Empty(Play.Errors);
    }

    // OnCallback "101" silences every sound channel; "100" turns them all up again.
    [Fact]
    public void VolumeCallbacksSetEveryChannel()
    {
        Play.Start();
        SoundManager s = SoundManager.instance;
        var channels = new[] { s.fx, s.stackedFx, s.speech, s.background };
        Callback("101");
        Assert.All(channels, c => Assert.Equal(0f, c.GetVolume()));
        Callback("100");
        Assert.All(channels, c => Assert.True(c.GetVolume() > 0f));
    }

    // GameProgress: a mission keeps its best stars over plays and difficulties; the total and the
    // slot's percentage follow and survive a restart; another slot stays at 0.
    [Fact]
    public void BestStarsAreKeptSummedAndSavedPerSlot()
    {
        string folder = Play.Start();
        GameProgress p = GamePlay.GameProgress;
        p.SetValue(PlanetType.Planet1Green, 1, DifficultyType.Normal, 100f, 3);
        p.SetValue(PlanetType.Planet1Green, 1, DifficultyType.Normal, 50f, 1);
        p.SetValue(PlanetType.Planet1Green, 1, DifficultyType.Undefined, 50f, 2);
        p.SetValue(PlanetType.Planet1Green, 2, DifficultyType.Normal, 10f, 2);
        Assert.Equal(3, p.GetStars(PlanetType.Planet1Green, 1));
        Assert.Equal(5, p.GetTotalStars());
        Persist.Save();

        Play.Start(folder);
        p = GamePlay.GameProgress;
        Assert.Equal(5, p.GetTotalStars());
        Assert.Equal(5 * 100 / p.GetMaxStars(), p.GetPercentageForSlot(PersistSlot.Slot1));
        Assert.Equal(0, p.GetPercentageForSlot(PersistSlot.Slot2));
    }

    // GameProgress: unlocked content is the missions whose stars_req lies above the old total and
    // within the new one (green 4 needs 2, green 5 needs 4, green 6 needs 6).
    [Fact]
    public void UnlockedContentIsWhatTheNewStarsReach()
    {
        Play.Start();
        GameProgress p = GamePlay.GameProgress;
        p.SetValue(PlanetType.Planet1Green, 1, DifficultyType.Normal, 0f, 3);
        p.SetValue(PlanetType.Planet1Green, 2, DifficultyType.Normal, 0f, 1);
        var unlocked = p.CheckForUnlockedContent(2).Select(m => m.planet + "-" + m.code);
        Assert.Equal(new[] { "Planet1Green-5" }, unlocked);
    }

    // SkillManager: no upgrade without points, past the top level, or before the row above is
    // learned (Combothree needs the three weapon columns).
    [Fact]
    public void SkillUpgradesNeedPointsOrderAndStopAtTheTop()
    {
        Play.Start();
        SkillManager s = GamePlay.SkillManager;
        Assert.False(s.UpgradeSkill(SkillPriority.First, Kinetic));
        s.SkillPoints = 10;
        for (int i = 0; i < 3; i++)
        {
            Assert.True(s.UpgradeSkill(SkillPriority.First, Kinetic));
        }
        Assert.False(s.UpgradeSkill(SkillPriority.First, Kinetic));
        Assert.False(s.UpgradeSkill(SkillPriority.Second, Kinetic));
        Assert.True(s.UpgradeSkill(SkillPriority.First, new List<SkillTarget> { SkillTarget.Explosive }));
        Assert.True(s.UpgradeSkill(SkillPriority.First, new List<SkillTarget> { SkillTarget.Energy }));
        Assert.True(s.UpgradeSkill(SkillPriority.Second, Kinetic));
        Assert.Equal(4, s.SkillPoints);
        Assert.Equal(6, s.UsedSkillPoints);
    }

    // SkillManager: a degrade refunds its point, never below 0, and never takes the last level of
    // a skill the row below rests on; levels and points survive a restart.
    [Fact]
    public void SkillDegradesRefundAndKeepTheOrder()
    {
        string folder = Play.Start();
        SkillManager s = GamePlay.SkillManager;
        s.SkillPoints = 5;
        foreach (SkillTarget target in new[] { SkillTarget.Kinetic, SkillTarget.Kinetic, SkillTarget.Explosive, SkillTarget.Energy })
        {
            s.UpgradeSkill(SkillPriority.First, new List<SkillTarget> { target });
        }
        s.UpgradeSkill(SkillPriority.Second, Kinetic);
        Assert.False(s.DegradeSkill(SkillPriority.Third, Kinetic));
        Assert.False(s.DegradeSkill(SkillPriority.First, new List<SkillTarget> { SkillTarget.Energy }));
        Assert.True(s.DegradeSkill(SkillPriority.First, Kinetic));
        Assert.Equal(1, s.SkillPoints);
        Persist.Save();

        Play.Start(folder);
        Assert.Equal(SkillLevel.Level1, GamePlay.SkillManager.GetSkillLevel(SkillTitle.DamageKinetic));
        Assert.Equal(SkillLevel.Level1, GamePlay.SkillManager.GetSkillLevel(SkillTitle.Combothree));
        Assert.Equal(1, GamePlay.SkillManager.SkillPoints);
    }

    // TowerCost: each tower of a type raises its price by price_growth (0.05) of the kit cost, for
    // at most price_limit (10) towers; promote cost is the next kit's, upgrades the list's.
    [Fact]
    public void TowerPricesGrowToTheirLimit()
    {
        Play.Start();
        XmlTagsUnitType minigun = XmlTagsUnitType.minigun;
        Assert.Equal(100f, TowerCost.GetTowerBuildCostByType(minigun));
        TowerCost.AddTurret(minigun);
        TowerCost.AddTurret(minigun);
        Assert.Equal(110f, TowerCost.GetTowerBuildCostByType(minigun));
        Assert.Equal(120f, TowerCost.GetTowerBuildCostByType(XmlTagsUnitType.diz));
        for (int i = 0; i < 12; i++)
        {
            TowerCost.AddTurret(minigun);
        }
        Assert.Equal(150f, TowerCost.GetTowerBuildCostByType(minigun));
        Assert.Equal(60, TowerCost.GetPromoteCostForKitByType(minigun, 0));
        Assert.Equal(0, TowerCost.GetPromoteCostForKitByType(minigun, 2));
        Assert.Equal(150, TowerCost.GetUpgradeCostForKitByType(minigun, 0));
        Assert.Equal(3, TowerCost.GetTechUpgradeCostForKitByType(minigun, 0));
        Assert.Equal(0, TowerCost.GetUpgradeCostForKitByType(XmlTagsUnitType.spark, 0));
    }

    // VictoryTrigger: AllUnitsKilled fires only once the last wave is wholly out and no unit is
    // left, and never at 0 lives.
    [Theory]
    [InlineData(20, 1)]
    [InlineData(0, 0)]
    public void AllUnitsKilledNeedsTheLastWaveOutNoUnitAndLives(int lives, int fired)
    {
        Play.Start();
        Play.PlayGreenMission();
        int count = 0;
        GamePlay.VictoryTrigger.OnTrigger += t => count++;
        Play.Wait(60);
        for (int i = 0; i < UnitsWave.MaxWave; i++)
        {
            UnitsWave.StartNextWave();
        }
        Play.Wait(90);
        KillUnits();
        Play.Wait(20);
        Assert.Equal(0, count); // the last wave (6 units, one a second) still coming
        UnitController.UnitCount++;
        Play.Until(() => UnitsWave.AllWavesOut, "the last wave out");
        Play.Wait(60);
        Assert.Equal(0, count); // a unit left
        GamePlay.Lives = lives;
        UnitController.UnitCount--;
        KillUnits();
        Play.Wait(60);
        Assert.Equal(fired, count);
    }

    private static void KillUnits()
    {
        foreach (Container unit in UnitController.unitList.ToArray())
        {
            unit.HP.receiveDamage(CastableEffectType.KineticDamage, 1e6f);
        }
    }

    // Main.LoadLevel: a mission of a purchased planet loads through Loader.
    [Fact]
    public void PurchasedPlanetMissionLoadsThroughTheLoader()
    {
        Play.Start();
        MonetizationPlugin.MarkOwnedForTest("td.ds.red_planet");
        try
        {
            var scenes = new List<string>();
            Main.LoadLevel("Map01Red");
            Play.Until(() => { scenes.Add(Player.Scene); return Player.Scene == "Map01Red"; }, "the red mission loaded");
            Assert.Contains(GameStart.LoaderScene, scenes);
        }
        finally
        {
            MonetizationPlugin.MarkOwnedForTest("td.ds.red_planet", false);
        }
    }

    // Diamonds: the buy-life, money and tech confirmations each take 30 diamonds, with no balance
    // check, and give 5 lives, 1000 money, 100 tech.
    [Fact]
    public void BuyConfirmationsTake30DiamondsWithoutABalanceCheck()
    {
        Play.Start();
        Play.PlayGreenMission();
        int lives = GamePlay.Lives, money = GamePlay.Money, tech = GamePlay.Tech;
        Play.Tap("BuildMenuButtonBuyLife");
        Play.Tap("BuyLifeButtonOk");
        Play.Tap("BuildMenuButtonBuyMoney");
        Play.Tap("BuyMoneyButtonOk");
        Assert.Equal(0, Diamonds);
        GamePlay.SwitchBillingPause();
        myGUI.ShowMenu("MenuBuyResourceConfirm");
        Play.Tap("BuyResourceButtonOk");
        Assert.Equal(-30, Diamonds);
        Assert.Equal(new[] { lives + 5, money + 1000, tech + 100 }, new[] { GamePlay.Lives, GamePlay.Money, GamePlay.Tech });
        Assert.False(GamePlay.IsPaused());
    }
}
