/*
 * One lamp in a row of volume lamps. Pressing it sets the FX or music volume to Index divided by
 * the number of lamps, saves that volume and updates the percentage text. The sibling SoundBlock's
 * BlockType decides which volume is set. It also lights the lamps up to its own Index. The lamp
 * list is gathered from the parent on the first press and reused after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// Клас для управління лампочкою звуку
/// </summary>
public class ButtonLampSound : ButtonTriggerBase
{
    /// <summary>
    /// Position in the row: 0 acts as the mute lamp, and the volume becomes Index over the lamp
    /// count.
    /// </summary>
    public int Index;
    public int MutedStringId = 25; 
    
    /// <summary>
    /// Filled on the first press only, from every lamp under the same parent, this one included.
    /// </summary>
    private List<ButtonLampSound> btnLampSoundList = new List<ButtonLampSound>();
	
    protected override void Action()
    {
        Press();
    }

    protected override void PressedUp()
    {
    } 

    protected override void PressedDown()
    {
        // Lights every lamp from 1 up to this one; lamp 0 is never lit here.
        btnLampSoundList.FindAll(x => x.Index <= Index && x.Index > 0).ForEach(x => x.SetDownState());

        // For a non-zero Index, releases the higher lamps and lamp 0; when this is lamp 0,
        // releases every lamp above 0.
        btnLampSoundList.FindAll(x => Index > 0 ? (x.Index > Index || x.Index.Equals(0)) : x.Index > 0).ForEach(x => x.SetUpState()); 
    }

    /// <summary>
    /// Обробка натискання на лампочку звуку
    /// </summary>
    public void Press()
    {
        SoundType SoundBlockType = myTransform.parent.GetComponentInChildren<SoundBlock>().BlockType;
        if (btnLampSoundList.Count.Equals(0))
        {
            btnLampSoundList.AddRange(myTransform.parent.GetComponentsInChildren<ButtonLampSound>());
        }
        switch (SoundBlockType)
        {
            case SoundType.FX:
                // Example: with the mute lamp plus ten numbered lamps, Index 5 gives 5/11, about
                // 0.45, for all three FX channels.
                SoundManager.instance.fx.SetVolume((float)Index / btnLampSoundList.Count);
                SoundManager.instance.stackedFx.SetVolume((float)Index / btnLampSoundList.Count);
                SoundManager.instance.speech.SetVolume((float)Index / btnLampSoundList.Count);
                Persist.SetValue(SavedParam.FxVolume.ToString(), (float)Index / btnLampSoundList.Count);
                break;
            case SoundType.Music:
                SoundManager.instance.background.SetVolume((float)Index / btnLampSoundList.Count);
                Persist.SetValue(SavedParam.MusicVolume.ToString(), (float)Index / btnLampSoundList.Count);
                break;
        }
        // The player's choice is kept for the next start (SoundManager reads it back).
        Persist.Save();
       
        WakeUpTextBoxCurrentSoundValue();

        // When this lamp is already down, a repeated press only releases the lamps above it
        // instead of running the base trigger action.
        if (State == ButtonState.Down)
        {
            btnLampSoundList.FindAll(x => x.Index > Index).ForEach(x => x.SetUpState()); 
        } 
        else
        {
            base.Action(); 
        }
    }

    /// <summary>
    /// Загружаємо відсоток звуку
    /// </summary>
    private void WakeUpTextBoxCurrentSoundValue()
    {
        TextBox textBox = new List<TextBox>(myTransform.parent.GetComponentsInChildren<TextBox>())
            .Find(x => x.name.Equals(ContainerComponent.GetRealName("TextBoxCurrentSoundValue")));
        if (textBox == null)
        {
            return;
        }

        // Lamp 5 reads "50 %", ten percent per step, while Index 0 shows the localised string
        // MutedStringId.
        textBox.Text = Index > 0 ? string.Format("{0} %", Index * 10) : Strings.Get(MutedStringId);
                
        textBox.UpdateText();
    }
}
