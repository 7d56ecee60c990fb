/*
 * A pooled label that keeps its text either as a string id or as a raw template plus parameters
 * saved as strings, and rebuilds its ToolkitTextComponent from that state. WakeUp takes an
 * optional background and the text from pools, and Hibernate returns both. SetText, Clear and
 * SetAlpha act on the live text, so they need the label to be awake.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class TextBox : ContainerComponent, IBlinkable, IFadeable, IAlphaChangable
{
	/// <summary>
	/// -1 means no id, and UpdateText then shows Text as given.
	/// </summary>
	public int StringID = -1;

	public string				Text;
	public Color				TextColor = Color.white;
	public FontType				TextFont;
	public HorizontalAlign		HorizontalAlign = global::HorizontalAlign.Center;
    public VerticalAlign VerticalAlign = global::VerticalAlign.Center;
	public Vector2				AnchorOffset = new Vector2( 5f, 15f );
    public List<string> TextParamList = new List<string>();
    [SerializeField]
    private float _scale = 1f;
    public GameObject	Background;
    public Vector2				Size;
	// Если лейбл используется для сообщений то лучше добавить эффект плавного появления текста
	public bool					SmoothTextAppear;

	private ToolkitTextComponent _text;
	private Container			_background;

	/// <summary>
	/// Layer 8 makes ToolkitTextComponent.SetPosition place the text at its local offset instead of
	/// projecting it from the game camera.
	/// </summary>
	private const int			GameObjectLayer = 8;

	/// <summary>
	/// 	Высота текста
	/// </summary>
	/// <value>
	/// 	The height.
	/// </value>
	public float	Height
	{
		get { return _text.Height; }
	}

	public Blinker Blinker
	{
		get { return _text != null ? _text.Blinker : null; }
	}

	public Fader Fader
	{
		get { return _text != null ? _text.Fader : null; }
	}

	public override void Init_DontCallMeManually()
	{
		myTransform.gameObject.layer = GameObjectLayer;
	}

	public override void Hibernate_DontCallMeManually()
	{
		if (_background != null)
		{
			_background.ReturnToPool();
			_background = null;
		}
		if (_text != null)
		{
			_text.ReturnToPool();
			// Leaving _text null makes the next UpdateText take a new component from the pool
			// through Strings.Create.
			_text = null;
		}
	}

	public override void WakeUp_DontCallMeManually()
	{
		if (Background != null)
		{
			_background = ObjectPool.Get(Background);
			_background.Image.SetImageSize(Size);
			_background.WakeUp(transform);
		}

		UpdateText();
	}

	public void SetText(string theText, params object[] textParams)
	{
		string toShow = theText;

		if (textParams != null && textParams.Length > 0)
		{
            toShow = string.Format(toShow, textParams);
		} 
		_text.SetText(toShow);
		// The unformatted text and the parameters as strings are stored, so UpdateText can format
		// the label again after it leaves the pool; a string id set before no longer holds.
		StringID = -1;
		Text = theText;
        TextParamList.Clear();
        if (textParams != null && textParams.Length > 0)
        {
            TextParamList.AddRange(textParams.Select(p => p != null ? p.ToString() : null));
        }
	}

	/// <summary>
	/// Example: id 5 with text Wave {0} and parameter 3 shows Wave 3, stores Wave {0} in Text and
	/// stores "3" in TextParamList.
	/// </summary>
	public void SetText(int stringId, params object[] textParams)
	{
		StringID = stringId;
		string toShow = Strings.Get(stringId);
        if (textParams != null && textParams.Length > 0)
        {
            toShow = string.Format(toShow, textParams);
        }
        _text.SetText(toShow);
		Text = Strings.Get(stringId);
        TextParamList.Clear();
        if (textParams != null && textParams.Length > 0)
        {
            TextParamList.AddRange(textParams.Select(p => p != null ? p.ToString() : null));
        }
	}

	public void UpdateText()
	{
		if (StringID != -1)
		{
			Text = Strings.Get(StringID);
		}
		else if (string.IsNullOrEmpty(Text))
		{
			// A single space keeps the mesh text non-empty, which ToolkitTextComponent.LateUpdate
			// would otherwise skip.
			Text = " ";
		}

		if (_text == null)
		{
            _text = Strings.Create(Text, transform, AnchorOffset, HorizontalAlign, VerticalAlign, TextFont, _scale, TextParamList.Cast<object>().ToArray());
		}
		else
		{
            _text.SetTextProperties(Text, transform, AnchorOffset, HorizontalAlign, VerticalAlign, _scale, TextParamList.Cast<object>().ToArray());
		}

		// Цвет устанавливаем здесь потому что TS3Text берет его из пула, где он может быть указан неверно
		_text.Mesh.color		= TextColor;
		// The menu text layer gives the component a Z of 0.5 when it is positioned.
		_text.DrawLayer			= SpriteLayer.l30_MenuText;
		_text.Commit();

	}



	/// <summary>
	/// With StringID set, UpdateText reloads that string, so only a plain-text label is blanked.
	/// </summary>
	public void Clear()
	{
		Text = " ";
		UpdateText();
	}

	public void SetAlpha(float alpha)
	{
		var currentColor = _text.Mesh.color;
		currentColor.a = alpha;
		// Stored in TextColor so the next UpdateText keeps this alpha.
		TextColor = currentColor;
		_text.Mesh.color = currentColor;
		_text.Commit();
	}

	public float CurrentAlpha { get { return _text.Mesh.color.a; }}
}
