/*
 * Play button that hides its menu. A non-empty saved map name leads to the load-game menu;
 * otherwise it fades the background to 0 and opens the planets menu.
 */
using System;

public sealed class ButtonPlay : BlinkingButton
{
	//===========================================================================

	//===========================================================================

	protected override void Action()
	{
        parentMenu.Hide();
		
		string mapName = Persist.GetValue<string>(SavedParam.MapName.ToString());
		if (!string.IsNullOrEmpty(mapName))
		{
            myGUI.ShowMenu("MenuLoadGame");
		}
		else
		{
            myGUI.FadeBackground(0f, 2f);
			myGUI.ShowMenu("MenuPlanets");
		}
	}
	//===========================================================================
}
