/*
 * Replaces the selected tower with TurretToSpawn. Money and tech upgrade costs for the current kit
 * come from the gun controller, or from the radar controller when no gun is selected. When both
 * are affordable they are withdrawn, the parent menu is told to replace the turret, and the menu
 * hides.
 */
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
		int moneyCost = 0;
		int techCost = 0;
		if (selectedTurretScript != null)
		{
			moneyCost = TowerCost.GetUpgradeCostForKitByType(selectedTurretScript.UnitType, selectedTurretScript.Ranking.CurrentKit);
			techCost = TowerCost.GetTechUpgradeCostForKitByType(selectedTurretScript.UnitType, selectedTurretScript.Ranking.CurrentKit);
		}
		else
		{
			RadarGunController selectedTurretRadarScript = (parentMenu as MenuUpgradeTurret).SelectedTurretRadarScript;
			moneyCost = TowerCost.GetUpgradeCostForKitByType(selectedTurretRadarScript.UnitType, selectedTurretRadarScript.Ranking.CurrentKit);
			techCost = TowerCost.GetTechUpgradeCostForKitByType(selectedTurretRadarScript.UnitType, selectedTurretRadarScript.Ranking.CurrentKit);
		}
		// A zero cost for either resource ends the action with no purchase and no replacement.
		if (moneyCost == 0 || techCost == 0)
		{
			return;
		}
		if (GamePlay.Money >= moneyCost && GamePlay.Tech >= techCost)
		{
			GamePlay.WithdrawCash(moneyCost);
			GamePlay.WithdrawTech(techCost);
			// The parent menu handles ReplaceTurret by swapping the tower's prefab and flagging
			// focus as lost.
			parentMenu.Command(iTween.Hash("ReplaceTurret", TurretToSpawn));
			parentMenu.Hide();
		}
	}
}
