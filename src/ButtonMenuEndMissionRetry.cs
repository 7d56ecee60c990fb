/*
 * Blinking retry button that always closes the pause menus and the HUD's level info first. When
 * MenuEndMission is not active it only opens MenuRestart. From MenuEndMission it logs a retry
 * event with planet, level, money, tech and lives, then reloads the current level.
 */
using UnityEngine;
using P31RestKit;

public class ButtonMenuEndMissionRetry : BlinkingButton
{
	protected override void Action()
	{
	    myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        if (!myGUI.IsActiveMenu("MenuEndMission"))
        {
            myGUI.ShowMenu("MenuRestart");
        }
        else
	    {
	        GlobalStats.Log(FlurryEvents.Game_Retry, "Planet", Main.GetCurrentPlanet().ToString(), "Level", Main.GetCurrentLevel(), "Money", GamePlay.Money.ToString(), "Tech", GamePlay.Tech.ToString(), "Lives", GamePlay.Lives.ToString());
            Main.ReloadCurrentLevel();	       
	    }
	}
}
