/*
 * Press flips the button between its down and up states through the base class setters, so a
 * second press undoes the first and the state alternates with each call.
 */
using System;
using UnityEngine;

public class ButtonLampSkill : ButtonTriggerBase
{
    public int Index;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

    }

    protected override void Action()
    {

    }

    protected override void PressedUp()
    {

    }

    protected override void PressedDown()
    {

    }

    public void Press()
    {
        if (State == ButtonState.Down)
        {
            SetUpState();
        }
        else
        {
            SetDownState();
        }
    }

    private void WakeUpTextBoxCurrentSoundValue()
    {
    }


}
