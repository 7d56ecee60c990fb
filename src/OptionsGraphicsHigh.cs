/*
 * Selects Elegant graphics and stays locked while the stored setting is anything but Simple. It
 * follows the shared graphics-changed event from wake-up to hibernation, so its state tracks the
 * other quality buttons.
 */
using System;
using UnityEngine;

public class OptionsGraphicsHigh : ButtonBase
{
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        EventManager.onGraphicsChanged += OnGraphicsChanged;
        // Called once directly so the state is correct before any event fires.
        OnGraphicsChanged();
    }

    private void OnGraphicsChanged()
    {
        // An unset key reads as Simple, so on a fresh install this button is Up.
        bool isHighGraphics = PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), (int)GraphicQualityOption.Simple) != (int)GraphicQualityOption.Simple;
        
        if (isHighGraphics)
        {
            State = ButtonState.Locked;
        }
        else
            State = ButtonState.Up;
    }

	//===========================================================================
	protected override void Action()
	{
        // Raising the event relocks this button and unlocks the normal-graphics button.
        PlayerPrefs.SetInt(SavedParam.IsLightVersion.ToString(), (int)GraphicQualityOption.Elegant);
        if (EventManager.onGraphicsChanged != null)
            EventManager.onGraphicsChanged();
	}
//===========================================================================

    public override void Hibernate_DontCallMeManually()
    {
        // Unsubscribing here stops a pooled, sleeping button from reacting to later changes.
        EventManager.onGraphicsChanged -= OnGraphicsChanged;

        base.Hibernate_DontCallMeManually();
    }
}
