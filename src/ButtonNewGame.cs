/*
 * Marks the coming game as new, hides the owning menu and opens the planets menu.
 */
using System;

public sealed class ButtonNewGame : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
        GamePlay.IsNewGame = true;
        parentMenu.Hide();
        myGUI.ShowMenu("MenuPlanets");
    }
	//===========================================================================
}
