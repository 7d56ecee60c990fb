using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Base of every on-screen button: a BoxCollider of ButtonSize on the GUI layer that FingerManager
/// touches through IColliderController. Touch down calls Pressed, touch up Released (which runs
/// Action) and cancel Canceled; none of them while AreButtonsDisabled or the button is Locked.
/// The button may show a name (from StringID or SetButtonName), a sub-string and an icon.
/// </summary>
public class ButtonBase : ContainerComponent, IColliderController
{
    /// <summary>
    /// While true, no button reacts to touches.
    /// </summary>
    public static bool AreButtonsDisabled { get; set; }

    /// <summary>
    /// Id of the name shown on wake-up (used as a format string with FormatStringParameters);
    /// -1 shows no name.
    /// </summary>
    public int StringID = -1;

    public float StringScale = 1f;

    public Vector2 ButtonSize;

    /// <summary>
    /// Prefab of the icon shown at IconLocalPoition on wake-up; none if null.
    /// </summary>
    public GameObject IconImageObject;

    public Vector3 IconLocalPoition;

    /// <summary>
    /// GUI layer, the one FingerManager raycasts with the GUI camera.
    /// </summary>
    private const int GuiLayer = 8;

    protected HorizontalAlign _defaultAlign = HorizontalAlign.Center;

    protected Vector2 subStringOffset;

    protected ButtonState m_state;

    protected Container buttonIcon;

    protected ToolkitTextComponent buttonName;

    private FontType _nameFont = FontType.Big;
    private Color _nameColor = Color.white;

    private ToolkitTextComponent _subString;
    private Color _subStringColor = Color.white;
    private int _subStringDigital;

    public MenuBase parentMenu { get; private set; }

    public ButtonState State
    {
        get { return m_state; }
        set { m_state = value; }
    }

    /// <summary>
    /// Values for the placeholders of the StringID format string; see UpdateFormattedText.
    /// </summary>
    public List<object> FormatStringParameters { get; } = new List<object>();

    /// <summary>
    /// Small text under the name, at subStringOffset.
    /// </summary>
    public string SubString
    {
        set
        {
            if (_subString == null)
            {
                _subString = Strings.Create(value, myTransform, subStringOffset, _defaultAlign, VerticalAlign.Center, FontType.Small, StringScale);
                _subString.Mesh.color = _subStringColor;
                _subString.DrawLayer = SpriteLayer.l30_MenuText;
            }
            else
            {
                _subString.SetText(value);
            }
            _subString.Commit();
        }
    }

    public Color SubStringColor
    {
        set { SetSubstringColor(value); }
    }

    /// <summary>
    /// A number shown as the sub-string, such as the units left in a wave.
    /// </summary>
    public int SubStringDigital
    {
        get { return _subStringDigital; }
        set
        {
            _subStringDigital = value;
            SubString = value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public override void Init_DontCallMeManually()
    {
        gameObject.layer = GuiLayer;
        if (GetComponent<BoxCollider>() == null)
        {
            gameObject.AddComponent<BoxCollider>();
        }
    }

    /// <summary>
    /// Sizes the collider from ButtonSize (which callers may set before waking the button) and
    /// shows the name and the icon.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        box.center = Vector3.zero;
        box.size = new Vector3(ButtonSize.x, ButtonSize.y, 0f);

        if (StringID >= 0)
        {
            UpdateFormattedText();
        }
        if (IconImageObject != null)
        {
            SetIcon(IconImageObject);
        }
    }

    /// <summary>
    /// The name label stays with the button, as scripts still read it while their button is put
    /// away (ButtonPromote.Update); the next name replaces it.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (_subString != null)
        {
            _subString.ReturnToPool();
            _subString = null;
        }
        if (buttonIcon != null)
        {
            buttonIcon.ReturnToPool();
            buttonIcon = null;
        }
    }

    internal override void AfterWakeUp()
    {
        PostWakeUp();
    }

    public void SetParentMenu(MenuBase menu)
    {
        parentMenu = menu;
    }

    public void SetButtonName(string name, FontType font)
    {
        SetButtonName(name, font, Color.white, StringScale);
    }

    public void SetButtonName(string name, FontType font, Color color)
    {
        SetButtonName(name, font, color, StringScale);
    }

    /// <summary>
    /// Replaces the name label with a new one from Strings, centred on the button.
    /// </summary>
    public void SetButtonName(string name, FontType font, Color color, float scale)
    {
        if (buttonName != null)
        {
            buttonName.ReturnToPool();
        }
        buttonName = Strings.Create(name, myTransform, Vector3.zero, _defaultAlign, VerticalAlign.Center, font, scale);
        buttonName.Mesh.color = color;
        buttonName.DrawLayer = SpriteLayer.l30_MenuText;
        buttonName.Commit();
        _nameFont = font;
        _nameColor = color;
    }

    public void SetSubstringColor(Color color)
    {
        _subStringColor = color;
        if (_subString != null)
        {
            _subString.Mesh.color = color;
            _subString.Commit();
        }
    }

    /// <summary>
    /// Shows the StringID text formatted with FormatStringParameters as the name.
    /// </summary>
    public void UpdateFormattedText()
    {
        string text = Strings.Get(StringID);
        if (FormatStringParameters.Count > 0)
        {
            text = string.Format(text, FormatStringParameters.ToArray());
        }
        SetButtonName(text, _nameFont, _nameColor, StringScale);
    }

    /// <summary>
    /// Replaces the icon with a pooled copy of iconPrefab at IconLocalPoition.
    /// </summary>
    public void SetIcon(GameObject iconPrefab)
    {
        if (buttonIcon != null)
        {
            buttonIcon.ReturnToPool();
        }
        buttonIcon = ObjectPool.Get(iconPrefab);
        buttonIcon.WakeUp(myTransform, IconLocalPoition);
    }

    /// <summary>
    /// Sets the alpha of the name, the sub-string and the icon.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (buttonName != null)
        {
            buttonName.SetAlpha(alpha);
        }
        if (_subString != null)
        {
            _subString.SetAlpha(alpha);
        }
        if (buttonIcon != null && buttonIcon.Image != null)
        {
            buttonIcon.Image.SetAlpha(alpha);
        }
    }

    public void LockButton()
    {
        State = ButtonState.Locked;
    }

    public void UnlockButton()
    {
        if (State == ButtonState.Locked)
        {
            State = ButtonState.Up;
        }
    }

    private bool IgnoresTouches
    {
        get { return AreButtonsDisabled || m_state == ButtonState.Locked; }
    }

    public void OnTouchDown()
    {
        if (!IgnoresTouches)
        {
            Pressed();
        }
    }

    public void OnTouchUp()
    {
        if (!IgnoresTouches)
        {
            Released();
        }
    }

    public void OnTouchDrag(TouchEventArgs eventArgs)
    {
    }

    public void OnTouchCancel()
    {
        if (!IgnoresTouches)
        {
            Canceled();
        }
    }

    /// <summary>
    /// What the button does when it is pressed and released.
    /// </summary>
    protected virtual void Action()
    {
    }

    protected virtual void Pressed()
    {
    }

    /// <summary>
    /// Runs Action; buttons that act on press override it.
    /// </summary>
    protected virtual void Released()
    {
        Action();
    }

    protected virtual void Canceled()
    {
    }

    /// <summary>
    /// Runs once every component of the button's object has woken up.
    /// </summary>
    protected virtual void PostWakeUp()
    {
    }
}
