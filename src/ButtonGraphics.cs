/*
 * Hides the menu that owns this button and opens the graphics options menu.
 */
using System;
using UnityEngine;

public class ButtonGraphics : ButtonBase
{
	
	//===========================================================================

	protected override void Action()
	{
        parentMenu.Hide();
        myGUI.ShowMenu("OptionsGraphics");
	}
	//===========================================================================
}
