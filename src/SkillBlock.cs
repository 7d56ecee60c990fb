/*
 * Builds and runs one skill tile. Init takes pooled buttons, a background and three level lamps
 * once. WakeUp reads the skill's level, type and title from GamePlay.SkillManager, places those
 * parts, picks an icon from the coordinate table and lights one lamp per level; Hibernate disables
 * the parts or returns them to the pool. ShowDescription and Blink serve the description button.
 * ChangeSkill, given up or down, changes the level through the skill manager, updates the lamps
 * here and in listed sibling tiles, and keeps a running bonus percent in PlayerPrefs under the
 * shared label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SkillBlock : ContainerComponent
{
	/// <summary>
	/// Gap between tiles, set by SkillsBlock; a combo background spans three tiles plus two of
	/// these gaps.
	/// </summary>
	public float 							Spacing;

	/// <summary>
	/// One target for a normal tile, three (Kinetic, Explosive, Energy) for the combo tiles
	/// SkillsBlock builds; the first entry picks the icon.
	/// </summary>
	public List<SkillTarget> 				SkillTargets;
	public SkillPriority					SkillPriority;
	public GameObject						ArrowText;

	public GameObject						BlinkPrefab;
	public GameObject						ImagePrefab;
	public GameObject						BackgroundPrefab;
	public GameObject						ButtonSkillUp;
	public GameObject						ButtonSkillDown;
	public GameObject[]						ButtonLampSkills;
	public GameObject						ButtonShowDescr;
	public GameObject						DescrTextBox;
	
	public Vector2							SkillOffset									= Vector2.zero;
	public Vector3							BackgroundSize								= new Vector3(181, 181);
	public Vector3							BlinkSize;
	public Vector3							ArrowPosition;
	public float							Scale										= 1;
	public float							BlinkDuration 								= 1f;

	/// <summary>
	/// The whole tile list from SkillsBlock and this tile's index in it. The index is checked
	/// against Const.skippedSkillBlockIndeces, and the list is used to reach the lamps of those
	/// skipped tiles.
	/// </summary>
	public List<Container>					skillBlockList;
	public int								indexInSkillBlockList;

	private SkillLevel						_skillLevel;
	private SkillType						_skillType;

	private SkillTitle						_title;
	
	private Container						_buttonSkillUp;
	private Container						_buttonSkillDown;
	private Container						_buttonShowDescr;
	private Container						_textBox;
	private Container						_background;
	private Container						_image;
	private Container						_blink;
	private Container						_arrow;
	private List<Container>					_buttonLampSkillsList;
	/// <summary>
	/// Rebuilt from the child ButtonLampSkill components on each wake, in the order
	/// GetComponentsInChildren returns them; ChangeSkill indexes it by level.
	/// </summary>
	private List<ButtonLampSkill>			_btnLampSkillList;

#region skills variables

	private readonly Vector3					_imageOffset 								= new Vector3(-28f, 9f);

	private readonly Vector2					_buttonSkillUpPosition 						= new Vector2(47f, 32f);
	private readonly Vector2					_buttonSkillDownPosition 					= new Vector2(47f, -32f);
	/// <summary>
	/// Lamps start here and step right by ButtonLampAmplitude: x is -51, -27 and -3 for lamps 0, 1
	/// and 2, all at y -49.
	/// </summary>
	private readonly Vector2					_buttonLampSkillsPosition 					= new Vector2(-51f, -49f);
	private readonly Vector2					_buttonShowDescrPosition					= new Vector2(-25f, 9f);
	
	private const int							LampSkillsCount								= 3;
	private const float							ButtonLampAmplitude 						= 24f;

	private static Color						_kineticColor 								= new Color(0.6f, 1, 0, 1);
	private static Color						_rocketColor 								= new Color(0.8f, 0.2f, 0, 1);
	private static Color						_dispulsColor 								= new Color(0, 0.8f, 1, 1);
	private static Color						_radarColor 								= new Color(1, 1, 0.4f, 1);
	private static Color						_baseColor 									= new Color(1, 1, 1, 1);

	/// <summary>
	/// Static, so it is shared by every tile and carries over between wakes.
	/// </summary>
	private static int 							_comboCounter 								= 0;

	/// <summary>
	/// Maps each target and type pair to the top-left corner of a 96 by 96 icon cell and a blink
	/// tint; x follows the target and y the type.
	/// </summary>
	private static readonly List<SkillImageCoordinates> _skillImageCoordinates              = new List<SkillImageCoordinates>() { 
		new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Damage, 0, 96, _kineticColor), 
		new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Combo, 0, 192, _kineticColor), 
		new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Radius, 0, 288, _kineticColor), 
		new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.IgnoreArmor, 0, 384, _kineticColor),

		new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Damage, 96, 96, _rocketColor), 
		new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Combo, 96, 192, _rocketColor), 
		new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Radius, 96, 288, _rocketColor), 
		new SkillImageCoordinates(SkillTarget.Explosive, SkillType.RadiusExplosion, 96, 384, _rocketColor),

		new SkillImageCoordinates(SkillTarget.Energy, SkillType.Damage, 192, 96, _dispulsColor), 
		new SkillImageCoordinates(SkillTarget.Energy, SkillType.Combo, 192, 192, _dispulsColor), 
		new SkillImageCoordinates(SkillTarget.Energy, SkillType.Radius, 192, 288, _dispulsColor), 
		new SkillImageCoordinates(SkillTarget.Energy, SkillType.Vulnerability, 192, 384, _dispulsColor),

		new SkillImageCoordinates(SkillTarget.Radar, SkillType.BonusMoney, 288, 96, _radarColor), 
		new SkillImageCoordinates(SkillTarget.Radar, SkillType.BonusTech, 288, 192, _radarColor), 
		new SkillImageCoordinates(SkillTarget.Radar, SkillType.Radius, 288, 288, _radarColor), 
		new SkillImageCoordinates(SkillTarget.Radar, SkillType.BuffRadar, 288, 384, _radarColor),

		new SkillImageCoordinates(SkillTarget.Base, SkillType.Radius, 384, 96, _baseColor),
		new SkillImageCoordinates(SkillTarget.Base, SkillType.HealBase, 384, 192, _baseColor),
		new SkillImageCoordinates(SkillTarget.Base, SkillType.BuffBase, 384, 288, _baseColor),
		new SkillImageCoordinates(SkillTarget.Base, SkillType.Frenzy, 384, 384, _baseColor) };
	
	/// <summary>
	/// Icons that combo tiles cycle through, each with its own target's tint.
	/// </summary>
	private static readonly List<SkillImageCoordinates> _comboSkillImages = new List<SkillImageCoordinates>() { 
		new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Combo, 0, 192, _kineticColor), 
		new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Combo, 96, 192, _rocketColor), 
		new SkillImageCoordinates(SkillTarget.Energy, SkillType.Combo, 192, 192, _dispulsColor) };

#endregion

    private class SkillImageCoordinates
    {
        public SkillImageCoordinates(SkillTarget target, SkillType type, float x, float y, Color color)
        {
            Target = target;
            Type = type;
            X = x;
            Y = y;
            BlinkColor = color;
        }

        public SkillTarget Target
        {
            get;
            private set;
        }

        public SkillType Type
        {
            get;
            private set;
        }

        public Color BlinkColor
        {
            get;
            private set;
        }

        public float X
        {
            get;
            private set;
        }

        public float Y
        {
            get;
            private set;
        }
    }

	/// <summary>
	/// Takes each part from the pool once per tile, skipping any prefab left unset. The lamp loop
	/// reads the first three ButtonLampSkills entries, so the array needs at least three. WakeUp
	/// uses the description button and the lamp list without null checks, so those two prefabs must
	/// be set.
	/// </summary>
	public override void Init_DontCallMeManually()
	{
		if (ButtonSkillUp != null)
		{
			_buttonSkillUp = ObjectPool.Get(ButtonSkillUp);
		}
	
		if (ButtonSkillDown != null)
		{
			_buttonSkillDown = ObjectPool.Get(ButtonSkillDown);
		}
	
		if (BackgroundPrefab != null)
		{
			_background = ObjectPool.Get(BackgroundPrefab);
		}
	
		if (ButtonLampSkills != null)
		{
			_buttonLampSkillsList = new List<Container>();
			for (int i = 0; i < LampSkillsCount; i++)
			{
				_buttonLampSkillsList.Add(ObjectPool.Get(ButtonLampSkills[i]));
			}
		}

		if (ButtonShowDescr != null)
		{
			_buttonShowDescr = ObjectPool.Get(ButtonShowDescr);
		}
	}
	
	/// <summary>
	/// Builds a skill value from the fixed Const.skillCost and the level and type last read in
	/// WakeUp or ChangeSkill.
	/// </summary>
	public Skill GetSkill()
	{
		return new Skill
		{
			cost = Const.skillCost,
			level = _skillLevel,
			priority = SkillPriority,
			targets = SkillTargets,
			type = _skillType
		};
	}
	
	/// <summary>
	/// Looks up the description string id for this tile's title and raises ShowGameDescription only
	/// when it has listeners, such as SkillsFadeableCOntent, which shows it in the hint box.
	/// </summary>
	public void ShowDescription()
	{
		if (EventManager.ShowGameDescription != null)
		{
			EventManager.ShowGameDescription(GameSettings.settings.parsed_skill_list[_title].desc_string_id);
		}
	}
	
	public void HideDescription()
	{
		if (EventManager.HideGameDescription != null)
		{
			EventManager.HideGameDescription();
		}
	}
	
	public override void WakeUp_DontCallMeManually()
	{
		// Level, type and title are keyed by priority and target list, so SkillsBlock must set
		// both before the tile wakes.
		_skillLevel = GamePlay.SkillManager.GetSkillLevel(SkillPriority, SkillTargets);
		_skillType = GamePlay.SkillManager.GetSkillType(SkillPriority, SkillTargets);
		_title = GamePlay.SkillManager.GetSkillTitle(SkillPriority, SkillTargets);

		_buttonShowDescr.WakeUp(myTransform, _buttonShowDescrPosition);

		for (int i = 0; i < _buttonLampSkillsList.Count; i++)
		{
			_buttonLampSkillsList[i].WakeUp(myTransform, new Vector3(_buttonLampSkillsPosition.x + ButtonLampAmplitude*i, _buttonLampSkillsPosition.y, 0));

		}
		
		// Only the first target is matched: a combo tile's list starts with Kinetic, so it finds
		// the Kinetic combo entry, which is then swapped below.
		SkillImageCoordinates skillCoordinates = _skillImageCoordinates.FirstOrDefault(x => x.Type == _skillType && x.Target == SkillTargets.First());
		
		if (skillCoordinates != null)
		{
			if (skillCoordinates.Type == SkillType.Combo)
			{
				// Each wake of a combo tile advances the counter 0, 1, 2 and back to 0, so
				// successive wakes show the Kinetic, Explosive and Energy combo icons in turn.
				skillCoordinates = _comboSkillImages[_comboCounter];
				_comboCounter++;
				_comboCounter %= _comboSkillImages.Count;
			}

			// The UV rectangle is written on the prefab itself; for example, the Energy Radius
			// entry gives x 192, y 288, 96 wide and 96 high.
			ImageObject imageObject = ImagePrefab.GetComponent<ImageObject>();
			
			imageObject.UvCoordinates.x = skillCoordinates.X;
			imageObject.UvCoordinates.y = skillCoordinates.Y;
			imageObject.UvCoordinates.width = 96;
			imageObject.UvCoordinates.height = 96;

			// A copy takes the rectangle when it is made, so the block keeps its own icon.
			if (_image == null)
			{
				_image = ObjectPool.Get(ImagePrefab);
			}
			// The icon is drawn at 72 by 72, smaller than its 96 by 96 source cell.
			_image.ImageObject.SetImageSize(new Vector2(72f, 72f));
			_image.WakeUp(myTransform, _imageOffset);
		}
		
		if (BlinkPrefab != null)
		{
			// A new blink is taken on every wake and returned in Hibernate. It is tinted with the
			// icon entry's color, plays once rather than looping, and is faded out by
			// ResetSkillColor.
			_blink = ObjectPool.Get(BlinkPrefab);
			_blink.Image.SetImageSize(BlinkSize);
			_blink.WakeUp(myTransform, _imageOffset);
			_blink.Image.Blinker.BlinkDuration = BlinkDuration;
			_blink.Image.Blinker.Looped = false;
			_blink.ImageObject.SetColor(skillCoordinates.BlinkColor);
			
			StartCoroutine(ResetSkillColor());
		}
		
		// Tiles whose index is in Const.skippedSkillBlockIndeces get only the arrow; every other
		// tile gets the up and down buttons and the background.
		if (Const.skippedSkillBlockIndeces.FindAll(x => x == indexInSkillBlockList).Count == 0)
		{
			_buttonSkillUp.WakeUp(myTransform, _buttonSkillUpPosition);
			_buttonSkillDown.WakeUp(myTransform, _buttonSkillDownPosition);
			if (_background != null)
			{
				if (skillCoordinates.Type == SkillType.Combo)
				{
					// A combo background spans three tiles and is placed at SkillOffset instead of
					// the tile centre. With BackgroundSize 181 and Spacing 5, its width is 181*3 +
					// 5*2 = 553.
					_background.Image.SetImageSize(new Vector2(BackgroundSize.x*3f + Spacing*2f, BackgroundSize.y));
					_background.WakeUp(myTransform, SkillOffset);
				}
				else
				{
					_background.Image.SetImageSize(BackgroundSize);
					_background.WakeUp(myTransform, Vector3.zero);
				}
			}
		}
		else
		{
			if (ArrowText != null)
			{
				_arrow = ObjectPool.Get(ArrowText);
				_arrow.WakeUp(myTransform, ArrowPosition);
			}
		}

		SetSkillsValue();
		
		_btnLampSkillList = new List<ButtonLampSkill>(GetComponentsInChildren<ButtonLampSkill>());
		// Presses every lamp with an index below the level: level 2 presses lamps 0 and 1, and
		// level 0 presses none.
		_btnLampSkillList.FindAll(x => _btnLampSkillList.IndexOf(x) < (int)_skillLevel).ForEach(x => x.Press());
		
		// When Scale is 1, the transform's scale is left as it is.
		if (Scale != 1)
		{
			myTransform.localScale = Scale * Vector3.one;
		}
	}
	
	/// <summary>
	/// After 0.1 s, fades the blink out over 0.1 s.
	/// </summary>
	private IEnumerator ResetSkillColor()
	{
		yield return new WaitForSeconds(0.1f);
		
		_blink.ImageObject.Fader.Fade(0, 0.1f);
	}
	
	/// <summary>
	/// Restarts the blink from the current real time. Does nothing before the first wake or after
	/// Hibernate has returned the blink.
	/// </summary>
	public void Blink()
	{
		if (_blink == null)
		{
			return;
		}

		_blink.Image.Blinker.StopBlink(0);
		_blink.Image.Blinker.Blink(Time.realtimeSinceStartup);
	}
	
	/// <summary>
	/// Buttons, lamps, background and icon are disabled and kept for the next wake. Blink and arrow
	/// go back to the pool and are nulled, because WakeUp takes fresh ones.
	/// </summary>
	public override void Hibernate_DontCallMeManually()
	{
		if(_buttonSkillUp != null) {
			_buttonSkillUp.Disable();
		}
	
		if(_buttonSkillDown != null) {
			_buttonSkillDown.Disable();
		}
	
		if(_buttonLampSkillsList != null) {
			_buttonLampSkillsList.ForEach(x => x.Disable());
		}
		
		if(_background != null) {
			_background.Disable();
		}
		
		if (_blink != null)
		{
			_blink.ReturnToPool();
			_blink = null;
		}
		
		if (_image != null)
		{
			_image.Disable();
		}
		
		if (_arrow != null)
		{
			_arrow.ReturnToPool();
			_arrow = null;
		}
	}
	
	private void SetSkillsValue()
	{
	}
	
#region skillSelectCallBacks

	/// <summary>
	/// The skill type picks a 5 percent step and the label under which the bonus is kept. If the
	/// skill manager accepts the change, the level is reread and the matching lamp is pressed. A
	/// combo change is mirrored onto the lamps of each skipped tile, and the stored percent moves
	/// by the step.
	/// </summary>
	public void ChangeSkill(ButtonSkillType buttonSkillType)
	{
		int bonusPercent = 0;
		// Checked first, so the Base Radius skill uses the same label as HealBase rather than the
		// one other Radius skills use.
		if (SkillTargets[0] == SkillTarget.Base && _skillType == SkillType.Radius)
		{
			bonusPercent = 5;
			SkillsFadeableCOntent.bonusLabel = "基地防御加成";
		}
		else if (_skillType == SkillType.Damage || _skillType == SkillType.Combo || _skillType == SkillType.IgnoreArmor ||
		         _skillType == SkillType.RadiusExplosion || _skillType == SkillType.Vulnerability ||
		         _skillType == SkillType.BonusTech || _skillType == SkillType.BuffRadar
		         || _skillType == SkillType.BuffBase || _skillType == SkillType.Frenzy)
		{
			bonusPercent = 5;
			SkillsFadeableCOntent.bonusLabel = "攻击力加成";
		}
		else if (_skillType == SkillType.Radius)
		{
			bonusPercent = 5;
			SkillsFadeableCOntent.bonusLabel = "射程半径加成";
		}
		else if (_skillType == SkillType.BonusMoney)
		{
			bonusPercent = 5;
			SkillsFadeableCOntent.bonusLabel = "金币加成";
		}
		else if (_skillType == SkillType.HealBase)
		{
			bonusPercent = 5;
			SkillsFadeableCOntent.bonusLabel = "基地防御加成";
		}
		// Any skill type not matched above leaves bonusPercent at 0 and keeps the previous label.
		Debug.Log("_______________ SkillsFadeableCOntent.bonusLabel=" + SkillsFadeableCOntent.bonusLabel);
		if (buttonSkillType == ButtonSkillType.Up)
		{
			if (GamePlay.SkillManager.UpgradeSkill(SkillPriority, SkillTargets))
			{
				_skillLevel = GamePlay.SkillManager.GetSkillLevel(SkillPriority, SkillTargets);
				// After an upgrade to level n, lamp n-1 is pressed: going from 1 to 2 presses lamp
				// 1.
				_btnLampSkillList[(int)_skillLevel - 1].Press();
				if (_skillType == SkillType.Combo)
				{
					// The same lamp index is pressed on every tile in
					// Const.skippedSkillBlockIndeces, reached through skillBlockList, so those
					// tiles show the combo level too.
					Const.skippedSkillBlockIndeces.ForEach((x) => {
						skillBlockList[x].myTransform.GetComponent<SkillBlock>().BtnLampSkillsList[(int)_skillLevel - 1].Press();
					});
				}
				// The label is also the PlayerPrefs key, and an absent key reads as 0. A first
				// upgrade therefore stores 5, and a later downgrade from 15 stores 10.
				int storedPercent = PlayerPrefs.GetInt(SkillsFadeableCOntent.bonusLabel);
				PlayerPrefs.SetInt(SkillsFadeableCOntent.bonusLabel, storedPercent + bonusPercent);
			}
		}
		else
		{
			if (GamePlay.SkillManager.DegradeSkill(SkillPriority, SkillTargets))
			{
				_skillLevel = GamePlay.SkillManager.GetSkillLevel(SkillPriority, SkillTargets);
				// After a downgrade to level n, lamp n is pressed, the one the level just left:
				// going from 3 to 2 presses lamp 2.
				_btnLampSkillList[(int)_skillLevel].Press();
				if (_skillType == SkillType.Combo)
				{
					Const.skippedSkillBlockIndeces.ForEach((x) => {
						skillBlockList[x].myTransform.GetComponent<SkillBlock>().BtnLampSkillsList[(int)_skillLevel].Press();
					});
				}
				int storedPercent = PlayerPrefs.GetInt(SkillsFadeableCOntent.bonusLabel);
				PlayerPrefs.SetInt(SkillsFadeableCOntent.bonusLabel, storedPercent - bonusPercent);
			}
		}
	}

	/// <summary>
	/// Lets other tiles reach this tile's lamps for the combo mirroring in ChangeSkill.
	/// </summary>
	public List<ButtonLampSkill> BtnLampSkillsList
	{
		get
		{
			return _btnLampSkillList;
		}
	}
#endregion
}
