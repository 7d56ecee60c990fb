/*
 * Spends Const.ConsumeDiamond diamonds and calls Freeze(10) on every unit in the unit list, with
 * no filter on status or life; a shortfall opens the diamond shop under the billing pause.
 */
using System;
using UnityEngine;

public sealed class BuildMenuButtonFreeze : ButtonBase
{
	protected override void Action()
	{
		
		if ( GamePlay.IsPaused())
		{
			return;
		}
		int diamonds = PlayerPrefs.GetInt(Const.Diamonds);
		if (diamonds < Const.ConsumeDiamond) {
				PlayerPrefs.SetInt(Const.gameshop,Const.SkillsDiamond);
			GamePlay.SwitchBillingPause();
			myGUI.ShowMenu("MenuDiamondShop");
			return;
		}
		diamonds -= Const.ConsumeDiamond;
		PlayerPrefs.SetInt(Const.Diamonds, diamonds);
		foreach (var unit in UnitController.unitList)
		{
			unit.Move.Freeze(10);
		}

   }
}
