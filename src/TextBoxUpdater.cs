/*
 * Mirrors skill points into the parent container's TextBox. Each wake takes the box, subscribes to
 * point changes and shows the current value at once; Hibernate unsubscribes. Numbers use invariant
 * culture.
 */
using System.Globalization;
using UnityEngine;

public class TextBoxUpdater : ContainerComponent
{
	private TextBox	_textBox;

	public override void Init_DontCallMeManually()
	{
	}
	
	public override void WakeUp_DontCallMeManually()
	{
		_textBox = parentContainer.myGameObject.GetComponent<TextBox>();
		EventManager.onSkillPointsChange += UpdateSkillPointsTextBox;
		UpdateSkillPointsTextBox(GamePlay.SkillManager.SkillPoints);
	}
	
	public override void Hibernate_DontCallMeManually()
	{
		EventManager.onSkillPointsChange -= UpdateSkillPointsTextBox;
	}

	public void UpdateSkillPointsTextBox(float skillPoints)
	{
		_textBox.SetText(skillPoints.ToString(CultureInfo.InvariantCulture));
		_textBox.UpdateText();
	}
}
