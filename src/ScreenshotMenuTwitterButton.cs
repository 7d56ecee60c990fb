/*
 * A button whose Action is empty; pressing it does nothing.
 */
using System;
using UnityEngine;

public class ScreenshotMenuTwitterButton : ButtonBase
{
	protected override void Action()
	{

	}
}
