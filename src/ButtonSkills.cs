/*
 * An up or down button for one skill, placed inside a SkillBlock parent. Pressing it makes the
 * block blink, changes its skill in the button's direction and raises skillLevelChanged. Releasing
 * it raises ChangeSkillLevelButtonPressed. Every awake instance, including this one, handles that
 * event in CheckButton and locks or unlocks itself for the new skill state.
 */
using System;
using Data;
using UnityEngine;

public class ButtonSkills : ButtonBase
{
    public ButtonSkillType buttonSkillType;

    private SkillBlock skillBlock;

    public override void WakeUp_DontCallMeManually()
    {
        skillBlock = myTransform.parent.gameObject.GetComponent<SkillBlock>();
        base.WakeUp_DontCallMeManually();
        // Subscribing here and unsubscribing in Hibernate keeps hibernated buttons from reacting
        // to skill changes.
        EventManager.ChangeSkillLevelButtonPressed += CheckButton;
    }

    public override void Hibernate_DontCallMeManually()
    {
        EventManager.ChangeSkillLevelButtonPressed -= CheckButton;
        base.Hibernate_DontCallMeManually();
    }


    protected override void Released()
    {
        base.Released();
        if (EventManager.ChangeSkillLevelButtonPressed != null)
        {
            EventManager.ChangeSkillLevelButtonPressed();
        }
    }

    protected override void Action()
    {
        skillBlock.Blink();
        skillBlock.ChangeSkill(buttonSkillType);
        if (EventManager.skillLevelChanged != null)
        {
            EventManager.skillLevelChanged();
        }
    }


    private void CheckButton()
    {
        // An Up button asks about an increase and a Down button about a decrease. Up also needs at
        // least one free skill point, so with zero points every Up button locks, while a Down
        // button stays usable if the manager allows the decrease.
        ChangeSkill changeSkill = (buttonSkillType == ButtonSkillType.Up) ? ChangeSkill.Increase : ChangeSkill.Decrease;

        if (!GamePlay.SkillManager.IsAllowed(skillBlock.GetSkill(), changeSkill)
            || (buttonSkillType == ButtonSkillType.Up && !GamePlay.SkillManager.HasSkillPoints(1)))
        //allready set max skillPoints or dont have available skillPoints
        {
            State = ButtonState.Locked;
        }
        else
        {
            State = ButtonState.Up;
        }
    }
}
