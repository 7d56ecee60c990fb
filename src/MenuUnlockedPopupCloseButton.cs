using System;

public class MenuUnlockedPopupCloseButton : ButtonBase
{
	protected override void Action()
	{
		// Closes the popup only; no purchase is requested.
		myGUI.HideMenu("MenuUnlockedPopup");
	}
}
