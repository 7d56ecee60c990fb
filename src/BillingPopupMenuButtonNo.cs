/*
 * No button of the billing popup: it hides the popup and shows the planets menu, exactly as the Ok
 * button does.
 */
using UnityEngine;

public class BillingPopupMenuButtonNo : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
		myGUI.HideMenu("MenuBillingPopup");
        myGUI.ShowMenu("MenuPlanets");
	}
	//===========================================================================
}
