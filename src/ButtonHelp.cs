/*
 * Hides pause menus and level info, then toggles the help screen.
 */
using UnityEngine;

public class ButtonHelp : ButtonBase
{
	protected override void Action()
	{

		myGUI.HideAllPauseMenus();
		myGUI.HUD.HidePauseLevelInfo();
		GamePlay.GameTutorial.SwitchHelpScreen();
	}
}
