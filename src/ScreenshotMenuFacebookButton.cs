/*
 * A button whose Action is empty; pressing it does nothing.
 */
using System;
using UnityEngine;

public class ScreenshotMenuFacebookButton : ButtonBase
{
	protected override void Action()
	{

	}
}
