/*
 * Ok button of the gift popup: it hides MenuGiftPopup and shows the planets menu.
 */
using System;
using UnityEngine;

public class BombButtonOk : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
		myGUI.HideMenu("MenuGiftPopup");
        myGUI.ShowMenu("MenuPlanets");
	}
	//===========================================================================
}
