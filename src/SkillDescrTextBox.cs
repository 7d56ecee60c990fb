/*
 * Text box that refreshes its text every time it wakes.
 */
using UnityEngine;

public class SkillDescrTextBox : TextBox
{
	public override void WakeUp_DontCallMeManually()
	{
		base.WakeUp_DontCallMeManually();

		UpdateText();
	}
}
