/*
 * Promotes the selected gun turret in the upgrade menu. Action pays the promote cost for its
 * current kit when the player can afford it and Ranking.Promote succeeds. Update relabels the
 * button every frame, showing a blinking promote caption when promotion is possible and otherwise
 * current experience against the next limit.
 */
using System;
using System.Globalization;
using UnityEngine;

public sealed class ButtonPromote : ButtonBase
{
	protected override void Action()
	{
		TowerGunController selectedTurretScript = (parentMenu as MenuUpgradeTurret).SelectedTurretScript;
		int promoteCost = TowerCost.GetPromoteCostForKitByType(selectedTurretScript.UnitType, selectedTurretScript.Ranking.CurrentKit);
		// Cash is withdrawn only after Promote returns true, so a refused promotion costs nothing.
		if (GamePlay.Money >= promoteCost && selectedTurretScript.Ranking != null && selectedTurretScript.Ranking.Promote())
		{
			GamePlay.WithdrawCash(promoteCost);
		}
	}

	private void Update()
	{
		MenuUpgradeTurret menuUpgradeTurret = parentMenu as MenuUpgradeTurret;
		if (menuUpgradeTurret.SelectedTurretScript != null)
		{
			if (menuUpgradeTurret.SelectedTurretScript.Ranking.canPromote())
			{
				// Comparing with the current text avoids resetting the label and its blink every
				// frame.
				if (buttonName.Mesh.text != Strings.Get(5))
				{
					SetButtonName(Strings.Get(5), FontType.Big);
					buttonName.SetBlink(Color.white, Color.white / 2f, 0.5f);
				}
			}
			else
			{
				float experience = menuUpgradeTurret.SelectedTurretScript.Ranking.Experience;
				// For experience 40 and a limit of 100, the label reads the localized word
				// followed by ":40(100)".
				string text = Strings.Get(6) + ":" + experience.ToString(CultureInfo.InvariantCulture) + "(" + menuUpgradeTurret.SelectedTurretScript.Ranking.nextExperienceLimit.ToString(CultureInfo.InvariantCulture) + ")";
				if (buttonName.Mesh.text != text)
				{
					SetButtonName(text, FontType.Small);
				}
			}
		}
		else
		{
			// With no gun turret selected, the menu is flagged as having lost focus.
			parentMenu.FocusLost = true;
		}
	}
}
