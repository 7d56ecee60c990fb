/*
 * Button that asks Main to load the next level when pressed.
 */
using UnityEngine;

public class ButtonMenuEndMissionContinue : ButtonBase
{
	protected override void Action()
	{
		Main.LoadNextLevel();
	}
}
