/*
 * Hides the tutorial help screen when the button is pressed.
 */
using UnityEngine;

public class ButtonHideHelpScreen : ButtonBase
{
	protected override void Action()
	{
		GamePlay.GameTutorial.HideHelpScreen();
	}
}
