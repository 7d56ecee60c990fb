/*
 * A button whose Action is empty, so pressing it adds no behaviour of its own.
 */
using UnityEngine;

public class ButtonBunny : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{
    }
	//===========================================================================
}
