/*
 * Confirms the language screen by hiding its menu and returning to the main options menu.
 */
using System;
using UnityEngine;

public class ButtonLanguageOk : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
        parentMenu.Hide();
        myGUI.ShowMenu("OptionsMain");
	}
	//===========================================================================
}
