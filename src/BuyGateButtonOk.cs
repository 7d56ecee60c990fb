/*
 * Confirms a gate purchase: it re-enables the game, toggles pause, hides all four buy confirmation
 * menus, then passes 8 to Main.FuFeiInfo.
 */
using System;
using UnityEngine;

public class BuyGateButtonOk : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{		
		GamePlay.enableGame();
		GamePlay.SwitchPause();
		myGUI.HideMenu("MenuBuyLifeConfirm");
		myGUI.HideMenu("MenuBuyResourceConfirm");
		myGUI.HideMenu("MenuBuyMoneyConfirm");
		myGUI.HideMenu("MenuBuyGateLifeConfirm");
		
		Main.FuFeiInfo(8);
	}
	//===========================================================================
}
