/*
 * Opens the life-purchase confirmation after entering the billing pause, or the diamond shop when
 * diamonds are below Const.ConsumeDiamond; no diamonds are taken here.
 */
using System;
using UnityEngine;

public sealed class BuildMenuButtonBuyLife : ButtonBase
{
	protected override void Action()
	{
		if(GamePlay.IsPaused())
		{
			return;
		}
		GamePlay.SwitchBillingPause();
		int diamonds = PlayerPrefs.GetInt(Const.Diamonds);
		if (diamonds < Const.ConsumeDiamond) {
				PlayerPrefs.SetInt(Const.gameshop,Const.SkillsDiamond);
			myGUI.ShowMenu("MenuDiamondShop");
			return;
		}

		myGUI.ShowMenu("MenuBuyLifeConfirm");
	}
}
