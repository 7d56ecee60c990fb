/*
 * Ok button of the billing popup: it hides the popup and shows the planets menu, the same as the
 * No button.
 */
using UnityEngine;

public class BillingPopupMenuButtonOk : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
		myGUI.HideMenu("MenuBillingPopup");
        myGUI.ShowMenu("MenuPlanets");
	}
	//===========================================================================
}
