/*
 * A button whose Action is empty, so pressing it does nothing.
 */
using System;
using UnityEngine;
public class BuildMenuDiamond : ButtonBase
{
	protected override void Action()
	{
	}
}
