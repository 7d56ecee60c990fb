/*
 * Toggles the in-game sound menu; the static flag is shared by all instances and tracks whether it
 * is open.
 */
using UnityEngine;

public class BuildMenuButtonSetting : ButtonBase
{
	public static bool openorclose = false;
    
	
	protected override void Action()
    {
        myGUI.HideAllPauseMenussound();
        myGUI.HUD.HidePauseLevelInfo();

		if (openorclose == false) {
			
			openorclose = true;
			
			myGUI.ShowMenu("MenuSoundGame");
			
		} else {
			
			myGUI.HideMenu("MenuSoundGame");
			
			openorclose = false;
		}
		
    }
}
