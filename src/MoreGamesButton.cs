/*
 * When a more-games link is set, calls Main.cmexit or Main.ctexit if the matching support flag is
 * on. Otherwise it hides the menu and shows the quit game menu.
 */
using UnityEngine;

public class MoreGamesButton : BlinkingButton
{
	protected override void Action()
	{
		if(!string.IsNullOrEmpty(BuildSettings.MoreGamesLink))
		{
            if (Main.cm_support)
            {
                Main.cmexit();
            }
            else if (Main.ct_support)
            {
                Main.ctexit();
            }
            else
            {
            parentMenu.Hide();
            myGUI.ShowMenu("MenuQuitGame");
            }
		}
	}
}
