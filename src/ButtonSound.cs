/*
 * Increase, reduce or mute button beside a lamp row. It finds the last sibling lamp in the down
 * state and presses the lamp one step higher, one step lower, or list entry 0.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// Клас для управління кнопкою біля звуку
/// </summary>
public class ButtonSound : ButtonBase
{
    public enum ButtonSoundType
    {
        Increse,
        Reduce,
        Mute
    }

    public ButtonSoundType ButtonType;

    protected override void Action()
    {
        List<ButtonLampSound> btnLampSoundList = new List<ButtonLampSound>(myTransform.parent.GetComponentsInChildren<ButtonLampSound>());
        // Gives -1 when no lamp is down.
        int indexActiveButton = btnLampSoundList.FindLastIndex(x => x.State == ButtonState.Down);
        int index = 0;

        if (ButtonType == ButtonSoundType.Increse)
        {
            // Does nothing at the top lamp; with none down, the -1 is raised to 0 so Increase
            // presses entry 1.
            if (indexActiveButton >= btnLampSoundList.Count - 1)
            {
                return;
            }

            if (indexActiveButton < 0)
            {
                indexActiveButton = 0;
            }

            index = indexActiveButton + 1;
        }

        if (ButtonType == ButtonSoundType.Reduce)
        {
            // Reduce stops at entry 0, and also when no lamp is down.
            if (indexActiveButton < 1)
            {
                return;
            }

            index = indexActiveButton - 1;
        }

        if (ButtonType == ButtonSoundType.Mute)
        {
            index = 0;
        }

        // Pressing the lamp, rather than changing state directly, also sets and saves the volume.
        btnLampSoundList[index].Press();
    }
}
