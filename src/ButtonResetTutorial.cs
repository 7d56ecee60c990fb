/*
 * Resets the tutorial, then calls its Lock with 0.1.
 */
using UnityEngine;

public class ButtonResetTutorial : ButtonBase
{
	protected override void Action()
	{
		GamePlay.GameTutorial.ResetTutorial();
		GamePlay.GameTutorial.Lock(0.1f);
	}
}
