/*
 * While held, locks camera scrolling and build-menu camera movement; release unlocks both. Action
 * does nothing.
 */
using UnityEngine;

public class HUD_DummyButton : ButtonBase
{
	override protected void Pressed()
	{
		base.Pressed();
		BuildMenuButtonItem.CameraLocked = true;
		CameraGame.ScrollLock = true;
	}

	override protected void Released()
	{
		base.Released();
		BuildMenuButtonItem.CameraLocked = false;
		CameraGame.ScrollLock = false;
	}

	protected override void Action()
	{
	
	}
}
