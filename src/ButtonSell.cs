/*
 * Sells the tower selected in the parent upgrade menu. After each wake-up, the next Update reads
 * the tower once, computes the refund as the kit cost for its rank times the global sell rate, and
 * shows it in the formatted label. Action deposits that refund, sells the tower and hides the
 * menu.
 */
using System;

public class ButtonSell : ButtonBase
{
	private TowerGunController selectedTurretGunController;

	private RadarGunController selectedRadarGunController;

	private Container selectedTower;

	private XmlTagsUnitType towerType;

	private float sellCost;

	/// <summary>
	/// Set on wake-up so the refund is computed once, on the first Update that follows, rather than
	/// every frame.
	/// </summary>
	private bool doCalculation;

	/// <summary>
	/// Static, so it is shared by all sell buttons and refreshed from settings on each wake-up.
	/// </summary>
	private static float sellPriceMultiplier;

	protected override void PostWakeUp()
	{
		base.PostWakeUp();
		doCalculation = true;
		sellPriceMultiplier = GameSettings.settings.system.sellrate;
	}

	private void Update()
	{
		if (doCalculation)
		{
			selectedTower = (parentMenu as MenuUpgradeTurret).SelectedTower;
			selectedTurretGunController = (parentMenu as MenuUpgradeTurret).SelectedTurretScript;
			towerType = selectedTower.Shoot.UnitType;
			sellCost = CalculateSellCost(selectedTower.Shoot.Rank, towerType);
			SetButtonName(string.Format(Strings.Get(StringID), (int)sellCost), FontType.Small);
			doCalculation = false;
		}
	}

	private float CalculateSellCost(int rank, XmlTagsUnitType towerType)
	{
		sellCost = GameSettings.settings.parsed_building_list[towerType].kit_list[rank].cost * sellPriceMultiplier;
		// Truncates toward zero: a kit cost of 150 with sell rate 0.5 gives 75, and a cost of 155
		// gives 77.
		return (int)sellCost;
	}

	protected override void Action()
	{
		// Deposits the same truncated amount shown on the label in Update.
		GamePlay.DepositCash((int)sellCost);
		selectedTower.Tower.Sell();
		switch (towerType)
		{
		case XmlTagsUnitType.minigun:
			towerType = XmlTagsUnitType.spark;
			break;
		case XmlTagsUnitType.mortar:
			towerType = XmlTagsUnitType.spark;
			break;
		case XmlTagsUnitType.grad:
			towerType = XmlTagsUnitType.rlauncher;
			break;
		case XmlTagsUnitType.topol:
			towerType = XmlTagsUnitType.rlauncher;
			break;
		case XmlTagsUnitType.dizplus:
			towerType = XmlTagsUnitType.diz;
			break;
		case XmlTagsUnitType.panic:
			towerType = XmlTagsUnitType.diz;
			break;
		case XmlTagsUnitType.coordinator:
			towerType = XmlTagsUnitType.radar;
			break;
		case XmlTagsUnitType.amplifier:
			towerType = XmlTagsUnitType.radar;
			break;
		}
		parentMenu.Hide();
	}
}
