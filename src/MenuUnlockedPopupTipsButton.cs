using System;

public class MenuUnlockedPopupTipsButton : ButtonBase
{
	/// <summary>
	/// Deliberately does nothing when pressed.
	/// </summary>
	protected override void Action()
	{
	}
}
