using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prices of towers: the build cost, which grows with the towers built, and the promotion and
/// upgrade costs of each kit.
/// </summary>
public static class TowerCost
{
    /// <summary>
    /// Towers built per type since the last ClearTowerCounter (Main.Start, so once per scene).
    /// </summary>
    private static Dictionary<XmlTagsUnitType, int> _towerCounter = new Dictionary<XmlTagsUnitType, int>();

    public static void AddTurret(XmlTagsUnitType type)
    {
        _towerCounter[type] = GetTowerCount(type) + 1;
    }

    public static void ClearTowerCounter()
    {
        _towerCounter.Clear();
    }

    /// <summary>
    /// Cost of the type's first kit, raised by GamePlay.PriceGrowth (a share of that cost) for
    /// every tower of the type already built, counting at most GamePlay.PriceLimit towers. With
    /// cost 100, growth 0.05 and two built, the price is 110.
    /// </summary>
    public static float GetTowerBuildCostByType(XmlTagsUnitType type)
    {
        XmlBuilding building = GameSettings.settings.parsed_building_list[type];
        int count = Mathf.Min(GetTowerCount(type), GamePlay.PriceLimit);
        // Rounded to whole coins, so float error cannot make the callers' int cast lose one.
        return Mathf.Round(building.kit_list[building.minKit].cost * (1f + GamePlay.PriceGrowth * count));
    }

    /// <summary>
    /// The cost_promote of the kit after the given one, as the promote info shows it; 0 when the
    /// kit is the last.
    /// </summary>
    public static int GetPromoteCostForKitByType(XmlTagsUnitType type, int kit)
    {
        List<XmlBuildingKit> kits = GameSettings.settings.parsed_building_list[type].parsed_kit_list;
        return kit + 1 < kits.Count ? (int)kits[kit + 1].cost_promote : 0;
    }

    /// <summary>
    /// Money cost of upgrading the type to one of its upgrade_list towers: every branch costs the
    /// same at any kit; 0 when the type has no upgrade, which ButtonUpgradeTear2 takes as "no
    /// upgrade".
    /// </summary>
    public static int GetUpgradeCostForKitByType(XmlTagsUnitType type, int kit)
    {
        XmlBuildingUpgrade upgrade = GetUpgrade(type, kit);
        return upgrade != null ? (int)upgrade.cost : 0;
    }

    /// <summary>
    /// Tech cost of upgrading the type; 0 when it has no upgrade.
    /// </summary>
    public static int GetTechUpgradeCostForKitByType(XmlTagsUnitType type, int kit)
    {
        XmlBuildingUpgrade upgrade = GetUpgrade(type, kit);
        return upgrade != null ? (int)upgrade.tech : 0;
    }

    private static int GetTowerCount(XmlTagsUnitType type)
    {
        int count;
        _towerCounter.TryGetValue(type, out count);
        return count;
    }

    private static XmlBuildingUpgrade GetUpgrade(XmlTagsUnitType type, int kit)
    {
        List<XmlBuildingUpgrade> upgrades = GameSettings.settings.parsed_building_list[type].upgrade_list;
        return upgrades != null && upgrades.Count > 0 ? upgrades[0] : null;
    }
}
