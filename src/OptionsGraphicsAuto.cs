/*
 * Chooses graphics from the hardware: more than one processor and over 500 MB of system memory
 * select Elegant, and anything else selects Simple. It stores the choice and notifies
 * graphics-changed listeners.
 */
using System;
using UnityEngine;

public class OptionsGraphicsAuto : ButtonBase
{
    //===========================================================================

    protected override void Action()
    {
        bool isHighGraphics = SystemInfo.processorCount > 1 && SystemInfo.systemMemorySize > 500;
        PlayerPrefs.SetInt(SavedParam.IsLightVersion.ToString(), isHighGraphics ? (int)GraphicQualityOption.Elegant : (int)GraphicQualityOption.Simple);
        
        if (EventManager.onGraphicsChanged != null)
            EventManager.onGraphicsChanged();
    }
    //===========================================================================
}
