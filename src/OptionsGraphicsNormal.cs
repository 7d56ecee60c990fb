/*
 * Selects Simple graphics and is locked exactly when the stored setting equals Simple, the mirror
 * of the high-graphics button. It listens to the graphics-changed event between wake-up and
 * hibernation.
 */
using System;
using UnityEngine;

public class OptionsGraphicsNormal : ButtonBase
{
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        EventManager.onGraphicsChanged += OnGraphicsChanged;
        // Applies the current setting at once instead of waiting for an event.
        OnGraphicsChanged();
    }

    private void OnGraphicsChanged()
    {
        // A missing key counts as Simple, so on a fresh install this button starts locked.
        bool isSimpleGraphics = PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), (int) GraphicQualityOption.Simple) == (int)GraphicQualityOption.Simple;

        if (isSimpleGraphics)
        {
            State = ButtonState.Locked;
        }
        else
            State = ButtonState.Up;
    }

	//===========================================================================

	protected override void Action()
	{
        // The event updates both quality buttons to match the new value.
        PlayerPrefs.SetInt(SavedParam.IsLightVersion.ToString(), (int)GraphicQualityOption.Simple);
        if (EventManager.onGraphicsChanged != null)
            EventManager.onGraphicsChanged();
	}
//===========================================================================

    public override void Hibernate_DontCallMeManually()
    {
        // The handler is removed on hibernation, matching the subscription made on wake-up.
        EventManager.onGraphicsChanged -= OnGraphicsChanged;

        base.Hibernate_DontCallMeManually();
    }
}
