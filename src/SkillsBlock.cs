/*
 * Lays out the grid of skill tiles. Init takes one pooled SkillBlock per priority and target pair,
 * with rows by priority and columns by target, and sets each tile's priority, spacing and targets.
 * The three tiles in row 1, columns 0 to 2, each get the Kinetic, Explosive and Energy combo list.
 * WakeUp hands every tile the shared list and its index, then places it. Hibernate only disables
 * tiles, so the same tiles are reused on the next wake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillsBlock : ContainerComponent
{
	public GameObject					SkillBlockObject;
	private List<Container>				_skillBlockList;
	[SerializeField]
	private float						_initialXoffset;
	[SerializeField]
	private float						_initialYoffset;

	[SerializeField]
	private Vector3				_skillBlockSpacing											= new Vector2(5f, 5f);

	public override void Init_DontCallMeManually()
	{
		if (SkillBlockObject == null)
		{
			return;
		}
		int index = 0;
		_skillBlockList = new List<Container>();
		for (int i = 0; i < Enum.GetValues(typeof(SkillPriority)).Length; i++)
		{
			for (int j = 0; j < Enum.GetValues(typeof(SkillTarget)).Length; j++)
			{
				_skillBlockList.Add(ObjectPool.Get(SkillBlockObject));
				_skillBlockList[index].myTransform.GetComponent<SkillBlock>().SkillPriority = (SkillPriority)i;
				_skillBlockList[index].myTransform.GetComponent<SkillBlock>().Spacing = _skillBlockSpacing.x;
				
				if (i == 1 && j < 3)
				{
					_skillBlockList[index].myTransform.GetComponent<SkillBlock>().SkillTargets = new List<SkillTarget>{
						SkillTarget.Kinetic, SkillTarget.Explosive, SkillTarget.Energy	};
				}
				else
				{
					_skillBlockList[index].myTransform.GetComponent<SkillBlock>().SkillTargets = new List<SkillTarget>{(SkillTarget) j};
				}

				index++;
			}
		}
	}

	public override void WakeUp_DontCallMeManually()
	{
        int index = 0;
		// Every cell is spaced by the first tile's BackgroundSize, and WakeUp needs Init to have
		// built the list.
		Vector2 skillBlockSize = _skillBlockList[index].myGameObject.GetComponent<SkillBlock>().BackgroundSize;
		for (int i = 0; i < Enum.GetValues(typeof(SkillPriority)).Length; i++)
		{
			for (int j = 0; j < Enum.GetValues(typeof(SkillTarget)).Length; j++)
			{
				// List and index are set before WakeUp because the tile reads its index during its
				// own wake.
				_skillBlockList[index].myTransform.GetComponent<SkillBlock>().skillBlockList = _skillBlockList;
				_skillBlockList[index].myTransform.GetComponent<SkillBlock>().indexInSkillBlockList = index;
				// Example with size 181, spacing 5 and zero start offsets: column 2, row 1 sits at
				// x 2*186 + 5 = 377 and y -186 - 5 = -191.
				_skillBlockList[index].WakeUp(
                    transform, 
                    new Vector2(
                    _initialXoffset + j * (skillBlockSize.x + _skillBlockSpacing.x) + _skillBlockSpacing.x,
                    _initialYoffset - i * (skillBlockSize.y + _skillBlockSpacing.y) - _skillBlockSpacing.y));
				index++;
			}
		}
	}
	
	public override void Hibernate_DontCallMeManually()
	{
		if(_skillBlockList != null)
		{
			_skillBlockList.ForEach(x => x.Disable());
		}
	}
}
