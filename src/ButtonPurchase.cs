/*
 * Opens the purchase menu, marked as coming from the main menu, at most once per wake-up.
 * PostWakeUp resets the flag and the first press clears it, so later presses do nothing.
 */
using System;
using UnityEngine;

public sealed class ButtonPurchase : ButtonBase
{
	//===========================================================================

    public bool openorclose = true;

    protected override void PostWakeUp()
    {
        openorclose = true;
    }
	

	protected override void Action()
	{
        if (openorclose)
        {
            openorclose = false;

            myGUI.HideAllMenus();
            MenuPurchase.CurrentPreceeder = MenuPurchase.Preceeder.MainMenu;
            myGUI.ShowMenu("MenuPurchase");
        }
	}
	//===========================================================================
}
