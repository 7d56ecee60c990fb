/*
 * Enters the billing pause and opens the resource-purchase confirmation, or the diamond shop if
 * diamonds are below Const.ConsumeDiamond; nothing is spent here.
 */
using System;
using UnityEngine;

public class BuildMenuButtonBuyResource : ButtonBase
{
    protected override void Action()
    {	
		if (GamePlay.IsPaused())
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
		
		myGUI.ShowMenu("MenuBuyResourceConfirm");
	}
}
