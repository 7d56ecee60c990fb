using System;
using UnityEngine;

public sealed class ButtonUpgradeTear2 : ButtonBase
{
	public GameObject TurretToSpawn;

	protected override void PostWakeUp()
	{
		SubString = "#3";
		SubStringColor = Color.red;
	}

	protected override void Action()
	{
		TowerGunController selectedTurretScript = (parentMenu as MenuUpgradeTurret).SelectedTurretScript;
		int num = 0;
		int num2 = 0;
		if (selectedTurretScript != null)
		{
			num = TowerCost.GetUpgradeCostForKitByType(selectedTurretScript.UnitType, selectedTurretScript.Ranking.CurrentKit);
			num2 = TowerCost.GetTechUpgradeCostForKitByType(selectedTurretScript.UnitType, selectedTurretScript.Ranking.CurrentKit);
		}
		else
		{
			RadarGunController selectedTurretRadarScript = (parentMenu as MenuUpgradeTurret).SelectedTurretRadarScript;
			num = TowerCost.GetUpgradeCostForKitByType(selectedTurretRadarScript.UnitType, selectedTurretRadarScript.Ranking.CurrentKit);
			num2 = TowerCost.GetTechUpgradeCostForKitByType(selectedTurretRadarScript.UnitType, selectedTurretRadarScript.Ranking.CurrentKit);
		}
		// A zero money or tech cost stops the upgrade, with no charge and no replacement.
		if (num == 0 || num2 == 0)
		{
			return;
		}
		if (GamePlay.Money >= num && GamePlay.Tech >= num2)
		{
			// Both costs are withdrawn before the menu is asked to replace the turret.
			GamePlay.WithdrawCash(num);
			GamePlay.WithdrawTech(num2);
			parentMenu.Command(iTween.Hash("ReplaceTurret", TurretToSpawn));
			parentMenu.Hide();
		}
	}
}
