/*
 * Button on a skill tile that finds the SkillBlock on its parent at wake. A press blinks that tile
 * and shows its description; release or cancel hides it.
 */
using System;
using UnityEngine;

public class ShowDescr : ButtonBase
{
	public SkillBlock	parentSkillBlock;

	public override void WakeUp_DontCallMeManually()
	{
		base.WakeUp_DontCallMeManually();

		parentSkillBlock = myTransform.parent.GetComponent<SkillBlock>();
	}

	protected override void Pressed()
	{
		parentSkillBlock.Blink();
		parentSkillBlock.ShowDescription();
	}
	
	protected override void Action()
	{
	
	}
	
	protected override void Canceled()
	{
		parentSkillBlock.HideDescription();
	}
	
	protected override void Released()
	{
		parentSkillBlock.HideDescription();
	}
}
