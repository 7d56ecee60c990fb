/*
 * Fills the skills screen content. On wake it takes the tile grid, hint text, skill-point counter,
 * upgrade sign and two backgrounds from the pool, for each prefab that is set, records them for
 * return, and subscribes to description and skill-level events. The hint box shows the skills
 * help, a tile's description by string id, or the bonus label with its stored percent after a
 * level change. The counter shows the current skill points. Hibernate unsubscribes and returns
 * every recorded container, so each wake starts with a fresh set.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SkillsFadeableCOntent : FadeableContainerComponent
{

	[SerializeField]
	private GameObject						_skillsBlockPrefab;
	private Container						_skillsBlock;

	[SerializeField]
	private Vector3							_skillsBlockOffset							= Vector3.zero;
	[SerializeField]
	private Vector3							_hintTextBoxPosition						= Vector3.zero;
	[SerializeField]
	private Vector3							_starsBackgroundPosition					= Vector3.zero;
	[SerializeField]
	private Vector3							_upgradeSignOffset							= Vector3.zero;
	[SerializeField]
	private Vector3							_skillpointsCounterOffset					= Vector3.zero;
	[SerializeField]
	private Vector2							_hintBackgroundSize							= Vector2.zero;
	[SerializeField]
	private Vector3							_hintBackgroundPosition						= Vector3.zero;

	[SerializeField]
	private Vector2							_starsBackgroundSize						= Vector2.zero;
	
	[SerializeField]
	private GameObject						_hintTextBoxPrefab;
	[SerializeField]
	private GameObject						_starsBackgroundPrefab;
	[SerializeField]
	private GameObject						_upgradeSignPrefab;
	[SerializeField]
	private GameObject						_hintBackgroundPrefab;
	[SerializeField]
	private GameObject						_starsCounterTextBoxPrefab;
 
	private Container						_hintTextBox;
	private Container						_starsBackground;
	private Container						_hintBackground;
	private Container						_upgradeSign;
	private Container						_starsCounterTextBox;

	/// <summary>
	/// Holds the containers taken in WakeUp; it is cleared after they are returned, so Hibernate
	/// never returns one twice.
	/// </summary>
	private List<Container>					_containerList								= new List<Container>();

	/// <summary>
	/// Static label shared with SkillBlock.ChangeSkill, which replaces it. It is both the text
	/// shown and the PlayerPrefs key of the bonus percent.
	/// </summary>
	public static string bonusLabel = "攻击力加成";

	public override void Init_DontCallMeManually()
	{
	}
	
	public override void WakeUp_DontCallMeManually()
	{
		base.WakeUp_DontCallMeManually();

		if (_skillsBlockPrefab != null)
		{
			_skillsBlock = ObjectPool.Get(_skillsBlockPrefab);
			_skillsBlock.WakeUp(myTransform, _skillsBlockOffset);
			_containerList.Add(_skillsBlock);
		}
		if (_hintTextBoxPrefab != null)
		{
			_hintTextBox = ObjectPool.Get(_hintTextBoxPrefab);
			_hintTextBox.WakeUp(myTransform, _hintTextBoxPosition);
			_containerList.Add(_hintTextBox);
		}
		
		if (_starsBackgroundPrefab != null)
		{
			_starsBackground = ObjectPool.Get(_starsBackgroundPrefab);
			_starsBackground.Image.SetImageSize(_starsBackgroundSize);
			_starsBackground.WakeUp(myTransform, _starsBackgroundPosition);
			_containerList.Add(_starsBackground);
		}
		
		if (_hintBackgroundPrefab != null)
		{
			_hintBackground = ObjectPool.Get(_hintBackgroundPrefab);
			_hintBackground.Image.SetImageSize(_hintBackgroundSize);
			_hintBackground.WakeUp(myTransform, _hintBackgroundPosition);
			_containerList.Add(_hintBackground);
		}
		
		if (_starsCounterTextBoxPrefab != null)
		{
			_starsCounterTextBox = ObjectPool.Get(_starsCounterTextBoxPrefab);
			_starsCounterTextBox.TextBox.Text = GamePlay.SkillManager.SkillPoints.ToString(CultureInfo.InvariantCulture);
			// The counter and the upgrade sign are placed relative to the stars background
			// position.
			_starsCounterTextBox.WakeUp(myTransform, _starsBackgroundPosition + _skillpointsCounterOffset);
			_containerList.Add(_starsCounterTextBox);
		}
		
		if (_upgradeSignPrefab != null)
		{
			_upgradeSign = ObjectPool.Get(_upgradeSignPrefab);
			_upgradeSign.WakeUp(myTransform, _starsBackgroundPosition + _upgradeSignOffset);
			_containerList.Add(_upgradeSign);
		}

		// Each += here is matched by a -= in Hibernate; without that, a second wake would add the
		// handlers again.
		EventManager.ShowGameDescription += OnShowGameDescription;
		EventManager.skillLevelChanged += OnSkillChanged;
		
		// Fires ChangeSkillLevelButtonPressed once on every wake, and only when it has listeners.
		if (EventManager.ChangeSkillLevelButtonPressed != null)
		{
			EventManager.ChangeSkillLevelButtonPressed();
		}
	}
	
	/// <summary>
	/// Switches the hint box back to the general skills help string.
	/// </summary>
	private void OnHideGameDescription()
	{
		if (_hintTextBox != null)
		{
			_hintTextBox.TextBox.StringID = Const.StringIdSkillsHelp;
			_hintTextBox.TextBox.UpdateText();
		}
	}

	public void OnShowDamageDescription(string text)
	{
		if (_hintTextBox != null)
		{
			// Sets the string id to -1 together with the literal text, where the other handlers
			// set an id instead.
			_hintTextBox.TextBox.StringID = -1;
			_hintTextBox.TextBox.Text = text;
			_hintTextBox.TextBox.UpdateText();
		}
	}

	private void OnShowGameDescription(float stringId)
	{
		if (_hintTextBox != null)
		{
			// The id arrives as a float from the event and is truncated to int.
			_hintTextBox.TextBox.StringID = (int)stringId;
			_hintTextBox.TextBox.UpdateText();
		}
	}

	private void OnSkillChanged()
	{
		if (_starsCounterTextBox != null)
		{
			_starsCounterTextBox.TextBox.Text = GamePlay.SkillManager.SkillPoints.ToString(CultureInfo.InvariantCulture);
			_starsCounterTextBox.TextBox.UpdateText();
		}
		// Example: with 15 stored under the label, the hint shows the label followed by 15%.
		OnShowDamageDescription(bonusLabel + PlayerPrefs.GetInt(bonusLabel).ToString() + "%");
	}

	public override void Hibernate_DontCallMeManually()
	{		
		EventManager.ShowGameDescription -= OnShowGameDescription;
		EventManager.skillLevelChanged -= OnSkillChanged;
		
		foreach (var container in _containerList)
		{
			container.ReturnToPool();
		}
		
		_containerList.Clear();
		
		base.Hibernate_DontCallMeManually();
	}
}
