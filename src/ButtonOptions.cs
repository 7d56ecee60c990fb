/*
 * Hides the owning menu and opens the main options menu.
 */
using System;

public sealed class ButtonOptions : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
        parentMenu.Hide();
        myGUI.ShowMenu("OptionsMain");
	}
	//===========================================================================
}
