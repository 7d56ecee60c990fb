/*
 * Counter that, once initialised, updates its number on every skill-point change.
 */
using UnityEngine;

public class MenuSkillsCounter : CounterController
{
	public override void Init_DontCallMeManually()
	{
		base.Init_DontCallMeManually();

		EventManager.onSkillPointsChange += SetNumber;
	}
}
