/*
 * Hides pause menus and info, opens the media picker, then mutes background, effects and speech
 * volumes.
 */
using UnityEngine;

public class ButtonIPOD : ButtonBase
{
	protected override void Action()
	{
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        MediaPlayerBinding.showMediaPicker();
        SoundManager.instance.background.SetVolume(0);
        SoundManager.instance.fx.SetVolume(0);
        SoundManager.instance.speech.SetVolume(0);
	}
}
