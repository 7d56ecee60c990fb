/*
 * Closes the unlock popup, then calls Main.FuFeiInfo with an argument chosen by myGUI.clickstate:
 * 0 gives 7, 3 gives 4, 2 gives 5 and 1 gives 6.
 */
using System;

public class MenuUnlockedAllPlanets : ButtonBase
{
	protected override void Action()
	{
		myGUI.HideMenu("MenuUnlockedPopup");
		if (myGUI.clickstate == 0)
		{
			Main.FuFeiInfo(7);
		}
		else if (myGUI.clickstate == 3)
		{
			Main.FuFeiInfo(4);
		}
		else if (myGUI.clickstate == 2)
		{
			Main.FuFeiInfo(5);
		}
		else if (myGUI.clickstate == 1)
		{
			Main.FuFeiInfo(6);
		}
	}
}
