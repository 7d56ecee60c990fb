/*
 * Spends Const.ConsumeDiamond diamonds to turn on fast shooting for each live player tower that
 * has a Shoot component. A shortfall enters the billing pause and opens the diamond shop, and
 * nothing happens while the game is paused.
 */
using System;
using UnityEngine;
public sealed class BuildMenuButtonFire : ButtonBase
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
		foreach (var tower in TowerController.towerList)
		{
			if (tower == null || !tower.alive)
			{
				continue;
			}
			if (tower.FriendlyStatus != FriendlyStatuses.Player)
			{
				continue;
			}
			if (tower.Shoot == null)
			{
				continue;
			}

			tower.Shoot.EnableFastShooting(10, 100, 0.1f);
		}
		
   }
}
