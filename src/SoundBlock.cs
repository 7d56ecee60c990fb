/*
 * Volume control block for FX or music. Init takes from the pool the mute, reduce and increase
 * buttons, the background, a mute lamp plus ten numbered lamps, the name label and, when enabled,
 * a percentage label. WakeUp places them at fixed offsets, then presses the lamp matching the
 * current SoundManager volume, which lights the row and reapplies the volume. Hibernate disables
 * whatever was taken. WakeUp expects Init to have taken every control except the percentage label.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Блок звуку.
/// </summary>
public class SoundBlock : ContainerComponent
{
    private const int SfxStringId = 28;
    private const int MusicStringId = 29;
    /// <summary>
    /// Numbered lamps only; the mute lamp makes eleven entries in the list.
    /// </summary>
    private const int LampSoundCount = 10;
    /// <summary>
    /// Horizontal spacing between neighbouring lamps.
    /// </summary>
    private const float ButtonLampAmplitude = 30f;

    public SoundType BlockType;
    public bool ShowPercentage;

    public GameObject ButtonMute;
    public GameObject ButtonReduce;
    public GameObject ButtonIncrese;
    public GameObject ButtonLampMute;
    public GameObject ButtonLampSound;
    public GameObject TextBoxSoundBlockName;
    public GameObject TextBoxCurrentSoundValue;
    public GameObject BackgroundSoundWindow;

    private readonly Vector2 _backgroundSoundWindowSize = new Vector2(361, 61);
    private readonly Vector2 _buttonIncresePosition = new Vector2(233f, 0f);
    private readonly Vector2 _buttonReducePosition = new Vector2(-224f, 0); 
    private readonly Vector2 _buttonMutePosition = new Vector2(-305f, 0);
    private readonly Vector2 _textBoxSoundBlockNamePosition = new Vector2(0f, 51f);
    private readonly Vector2 _textBoxCurrentSoundValuePosition = new Vector2(0f, -65f);

    private readonly Vector2 _buttonLampMutePosition = new Vector2(-150f, 0f);

    private Container _buttonMute;
    private Container _buttonReduce;
    private Container _buttonIncrese;
    private Container _backgroundSoundWindow;
    private Container _textBoxSoundBlockName;
    private Container _textBoxCurrentSoundValue;
    private List<Container> _buttonLampSoundList;

    public override void Init_DontCallMeManually()
    {
        if (ButtonMute != null)
        {
            _buttonMute = ObjectPool.Get(ButtonMute);
        }

        if (ButtonReduce != null)
        {
            _buttonReduce = ObjectPool.Get(ButtonReduce);
        }

        if (ButtonIncrese != null)
        {
            _buttonIncrese = ObjectPool.Get(ButtonIncrese);
        }

        if (BackgroundSoundWindow != null)
        {
            ImageBlock imageBlock = BackgroundSoundWindow.GetComponent<ImageBlock>();
            // The prefab's ImageLayer is set to l22 around the ObjectPool.Get call and set to l21
            // afterwards, so the prefab itself ends on l21.
            imageBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
            _backgroundSoundWindow = ObjectPool.Get(BackgroundSoundWindow);
            _backgroundSoundWindow.Image.SetImageSize(_backgroundSoundWindowSize);
            imageBlock.ImageLayer = SpriteLayer.l21_MenuBackgrounds;
        }
        // The lamp row is built only when both lamp prefabs are assigned; entry 0 is the mute
        // lamp.
        if (ButtonLampSound != null && ButtonLampMute != null)
        {
            _buttonLampSoundList = new List<Container>();
            _buttonLampSoundList.Add(ObjectPool.Get(ButtonLampMute));
            for (int i = 0; i < LampSoundCount; i++)
            {
                // Written on the prefab before each Get, giving the values 1 to 10 in order.
                ButtonLampSound.transform.GetComponent<ButtonLampSound>().Index = i + 1;
                _buttonLampSoundList.Add(ObjectPool.Get(ButtonLampSound));
            }
        }

        if (TextBoxSoundBlockName != null)
        {
            TextBox textBox = TextBoxSoundBlockName.transform.GetComponent<TextBox>();
            // A BlockType other than FX or Music leaves the prefab's StringID unchanged.
            if (BlockType == SoundType.FX)
            {
                textBox.StringID = SfxStringId;
            }

            if (BlockType == SoundType.Music)
            {
                textBox.StringID = MusicStringId;
            }

            _textBoxSoundBlockName = ObjectPool.Get(TextBoxSoundBlockName);
        }

        // The percentage label exists only with ShowPercentage. WakeUp and Hibernate check it for
        // null, and ButtonLampSound skips the text when it finds no such label.
        if (TextBoxCurrentSoundValue != null && ShowPercentage)
        {
            _textBoxCurrentSoundValue = ObjectPool.Get(TextBoxCurrentSoundValue);
        }
    }

    public override void WakeUp_DontCallMeManually()
    {
        _buttonMute.WakeUp(myTransform, _buttonMutePosition);
        _buttonReduce.WakeUp(myTransform, _buttonReducePosition);
        _buttonIncrese.WakeUp(myTransform, _buttonIncresePosition);
        _backgroundSoundWindow.WakeUp(myTransform);
        _textBoxSoundBlockName.WakeUp(myTransform, _textBoxSoundBlockNamePosition);

        if (_textBoxCurrentSoundValue != null)
        {
            _textBoxCurrentSoundValue.WakeUp(myTransform, _textBoxCurrentSoundValuePosition);
        }

        for (int i = 0; i < _buttonLampSoundList.Count; i++)
        {
            // Lamp i sits at x -150 + 30·i, so the mute lamp is at -150 and lamp 10 at 150.
            _buttonLampSoundList[i].WakeUp(myTransform, new Vector3(_buttonLampMutePosition.x + ButtonLampAmplitude * i, _buttonLampMutePosition.y, 0f));
        }
        // Must follow the lamp wake-ups, because the pressed lamp gathers its siblings from this
        // transform.
        SetSoundValue();
    }
    
    /// <summary>
    /// Disables rather than returning to the pool, so the next WakeUp reuses the same containers.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (_buttonMute != null)
        {
            _buttonMute.Disable();
        }

        if (_buttonReduce != null)
        {
            _buttonReduce.Disable();
        }

        if (_buttonIncrese != null)
        {
            _buttonIncrese.Disable();
        }

        if (_backgroundSoundWindow != null)
        {
            _backgroundSoundWindow.Disable();
        }

        if (_buttonLampSoundList != null)
        {
            _buttonLampSoundList.ForEach(x => x.Disable());
        }

        if (_textBoxSoundBlockName != null)
        {
            _textBoxSoundBlockName.Disable();
        }

        if (_textBoxCurrentSoundValue != null)
        {
            _textBoxCurrentSoundValue.Disable();
        }
    }

    /// <summary>
    /// Встановлюємо поточний звуку 
    /// </summary>
    private void SetSoundValue()
    {
        int lampIndex;

        if (BlockType == SoundType.FX)
        {
            // Volume times the 11 entries, truncated: 0.5 gives 5.5, which becomes lamp 5.
            lampIndex = (int)(SoundManager.instance.fx.GetVolume() * _buttonLampSoundList.Count);
        } 
        else
        {
            // Every non-FX block reads the background music volume.
            lampIndex = (int)(SoundManager.instance.background.GetVolume() * _buttonLampSoundList.Count);
        }

        // A volume of 1 gives 11, one past the end, so it is clamped to 10, the last lamp.
        lampIndex = Mathf.Min(lampIndex, _buttonLampSoundList.Count - 1);

        // The press recomputes the volume as Index over the lamp count, so a stored 0.5 comes back
        // as about 0.45 with 11 lamps.
        _buttonLampSoundList[lampIndex].myTransform.GetComponent<ButtonLampSound>().Press();
    }
}
