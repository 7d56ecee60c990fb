/*
 * Confirms buying lives: it re-enables the game and toggles pause, hides three confirmation menus,
 * deducts Const.ConsumeDiamond from the stored diamonds and gives 5 to GamePlay.IfreeChangeLives.
 */
using System;
using UnityEngine;

public class BuyLifeButtonOk : ButtonBase
{
	//===========================================================================
	protected override void Action()
	{		
		GamePlay.enableGame();
		GamePlay.SwitchPause();
		myGUI.HideMenu("MenuBuyLifeConfirm");
		myGUI.HideMenu("MenuBuyResourceConfirm"); 
		myGUI.HideMenu("MenuBuyMoneyConfirm");
		
		// PlayerPrefs.GetInt returns 0 when no count is stored, so in that case the deduction
		// starts from zero.
		int diamonds = PlayerPrefs.GetInt(Const.Diamonds);
		diamonds -= Const.ConsumeDiamond;
		PlayerPrefs.SetInt(Const.Diamonds,diamonds);
		
		GamePlay.IfreeChangeLives(5);
	}
	//===========================================================================
}
