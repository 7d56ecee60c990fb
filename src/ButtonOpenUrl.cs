/*
 * A button whose Action is empty, so a press triggers nothing of its own.
 */
using System;
using UnityEngine;

public class ButtonOpenUrl : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
	}
	//===========================================================================
}
