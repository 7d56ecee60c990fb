/*
 * Congratulations screen: Init takes a title box and text box from the object pool and parents
 * them to the menu; each wake-up restarts music with the mission background track, plays the
 * congratulations speech after 2 seconds, places the boxes and OK button, adds four salute effects
 * and applies iPhone scaling; hibernate disables both boxes. Command ignores its arguments.
 */
using System.Collections;
using UnityEngine;

public class MenuCongratulations : MenuBase
{
    //
    // Prefabs to set up in Unity
    //
    public GameObject TitleBoxPrefab;
    public GameObject TextBoxPrefab;
    public GameObject SalutePrefab;
    //
    // Boxes
    //
    private Container _titleBox;
    private Container _textBox;

    private Vector2 _buttonOkPosition
    {
        get
        {
            // Offsets are in non-iPhone units and multiplied by Const.DefaultIPhoneScale on
            // iPhone; with a scale of 0.5 the OK button would sit at (0, -115).
            return new Vector2(0.0f, -230.0f) * (Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1.0f);
        }
    }
    private Vector2 _titlePosition
    {
        get
        {
            return new Vector2(0.0f, 190.0f) * (Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1.0f);
        }
    }
    private Vector2 _textPosition
    {
        get
        {
            return new Vector2(0.0f, 250.0f) * (Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1.0f);
        }
    }


    #region Init / Hibernate / Wake Up Callbacks

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();

        // TitleBox
        if (TitleBoxPrefab != null)
        {
            _titleBox = ObjectPool.Get(TitleBoxPrefab);
            _titleBox.myTransform.parent = this.myTransform;
        }

        // TextBox
        if (TextBoxPrefab != null)
        {
            _textBox = ObjectPool.Get(TextBoxPrefab);
            _textBox.myTransform.parent = this.myTransform;
        }
    }

    protected override void PostWakeUp()
    {
        base.PostWakeUp();

        // Audio management
        SoundManager.instance.background.StopAll();
        SoundManager.instance.background.Play(SoundTrack.BackgroundMission);

        SoundManager.instance.speech.PlayWithDelay(SoundTrack.Menu_Congratulations, 2.0f);

        // Set position and shape of textbox
        if (_textBox != null)
        {
            _textBox.WakeUp(_textPosition);
        }

        // Set position and shape of the Title Box
        if (_titleBox != null)
        {
            _titleBox.WakeUp(_titlePosition);
        }

        // Expects the OK button as the first entry of buttons.
        buttons[0].WakeUp(_buttonOkPosition);
        if (SalutePrefab != null)
        {
            // Four copies, made with Instantiate rather than ObjectPool and parented to this
            // menu's GameObject.
            for (int i = 0; i < 4; i++)
            {
                GameObject salute = (GameObject)Instantiate(SalutePrefab);
                salute.transform.parent = gameObject.transform;
            }
        }

        // On iPhone the menu itself is scaled by the iPhone scale and ScaleChildren is applied to
        // its children; elsewhere the scale stays at one.
        myTransform.localScale = Main.IsIphoneVersion ? Const.DefaultIPhoneScale * Vector3.one : 1 * Vector3.one;
        if (Main.IsIphoneVersion)
        {
            Const.ScaleChildren(1, myTransform, myTransform);
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_textBox != null)
        {
            _textBox.Disable();
        }

        if (_titleBox != null)
        {
            _titleBox.Disable();
        }

        base.Hibernate_DontCallMeManually();
    }
    #endregion


    #region Commands

    public override void Command(Hashtable args)
    {
    }


    #endregion
}
