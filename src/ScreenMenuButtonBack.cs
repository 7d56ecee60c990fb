/*
 * Hides the menu named ScreenMenu when pressed; nothing else happens.
 */
using System;
using UnityEngine;

public class ScreenMenuButtonBack : ButtonBase
{
	protected override void Action()
	{
		myGUI.HideMenu("ScreenMenu");
	}
}
