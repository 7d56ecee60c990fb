using System;
using UnityEngine;


public class ToolkitTextComponent : ContainerComponent, IBlinkable, IFadeable, IAlphaChangable
{
	/// <summary>
	/// The starting character capacity; it only grows, as longer strings are set.
	/// </summary>
	private const int	MaxChars = 10;
	private const float	ScaleJumpValue = 1.2f;
	private const float	ScaleJumpTime = 0.2f;

	private Vector2				_anchorOffset = Vector2.zero;
	private Transform			_anchor;
	private SpriteLayer			_drawLayer;

	private float				_jumpTimeStamp;

	private bool				_isDying;
	private float				_lifeTime;

	private bool				_isScaleJumping;
	private bool				_isInvertedScaleJumping;
	
	private bool				_isFading;
	private float				_fadeTime;
	private float				_initialFadeTime;
	
	private bool				_isBlinking;
	private bool				_isBlinkPhaseInverted;
	private float				_blinkInterval;
	private float				_curentBlinkTime;

	private Color				_blinkColorStart = Color.white;
	private Color				_blinkColorFinal = Color.white;

	private	Fader				_fader;
	private Blinker				_blinker;

	/// <summary>
	/// -0.1 for every layer except menu text, which gets 0.5.
	/// </summary>
	private float _drawLayerZ = -0.1f;

	public float Height { get { return Mesh.Height; } }

	public Fader Fader
	{
		// Created on first use; Update runs it only once it exists.
		get { return _fader ?? (_fader = new Fader(this)); }
	}

	public Blinker Blinker
	{
		get { return _blinker ?? (_blinker = new Blinker(this)); } 
	}

	public float CurrentAlpha { get { return Mesh.color.a; } }
	/// <summary>
	/// Скорость перемещения метки. Скейл не работает
	/// </summary>
	/// <value>
	/// The move speed.
	/// </value>
	public Vector2				MoveSpeed
	{
		get; set;
	}
	/// <summary>
	/// жизнь метки
	/// </summary>
	/// <value>
	/// The life time.
	/// </value>
	public float LifeTime
	{
		get { return _lifeTime; }
		set
		{
			// Zero or a negative value is ignored, so a lifetime, once set, cannot be switched off
			// through this property.
			if (value > 0)
			{
				_lifeTime = value;
				_isDying = true;
			}
		}
	}

	public tk2dTextMesh	Mesh
	{
		get; private set;
	}
	/// <summary>
	/// время плавного перехода
	/// </summary>
	/// <value>
	/// The fade time.
	/// </value>
	public float FadeTime
	{
		get { return _fadeTime;}
		set
		{
            // Fading works only on a label that is dying, so LifeTime must be set before FadeTime.
            if (value > 0 && _isDying)
            {
                _isFading = true;
                _fadeTime = value;
                _initialFadeTime = _fadeTime;
            }
		}
	}

	public bool ScaleJump
	{
		get { return _isScaleJumping || _isInvertedScaleJumping; }
		set
		{
			_isScaleJumping		= value;
			// Both flags are set together, but LateUpdate reads only _isScaleJumping.
			_isInvertedScaleJumping	= value;
		}
	}

	public string Text { get { return Mesh.text; } }

	public SpriteLayer DrawLayer
	{
		get { return _drawLayer; }
		set
		{
			if (_drawLayer != value)
			{
				_drawLayer = value;
				// Any layer change resets the depth first, so only the menu text layer gets a
				// different one.
				_drawLayerZ = -0.1f;
                if (_drawLayer == SpriteLayer.l30_MenuText) 
					_drawLayerZ = 0.5f;
			}
		}
	}

	/// <summary>
	/// задает признаки текста
	/// </summary>
	/// <param name='textValue'>
	/// Текст
	/// </param>
	/// <param name='anchor'>
	/// Якорь. Если это позиция на мире - положение меток меняется в отношении положения объекта. Если на UI - остаются в своем положении
	/// </param>
	/// <param name='localPosition'>
	/// Положение в отношении якоря. если это игровом поле, то меняется вместе с объентом, если нет - сверху объекта.
	/// </param>
    /// <param name="horizontalAlign">
    /// Горизонтальное положение
    /// </param>
    /// <param name="verticalAlign">
    /// Вертикальное положение
    /// </param>
	/// <param name="scale">
	/// скейл метки
	/// </param>
	/// <param name="textParams">
	/// опциональные параметры текста (применяются к тексту как к string.Format)
	/// ВНИМАНИЕ!!! Размер меток ограничен, выделяйте бОльший размер метки при необходимости несколько изменений
	/// </param>
	public void SetTextProperties(string textValue, Transform anchor, Vector3 localPosition, HorizontalAlign horizontalAlign,
								  VerticalAlign verticalAlign, float scale, params object[] textParams)
	{
        string toShow = textValue;
	  
        if (textParams != null && textParams.Length > 0)
        {
          toShow = string.Format(toShow, textParams);
        }

        // сетим максимально символов, если текста больше, чем задано по умолчанию (при последующем его выключении и вкюлчении 
        //пула математически увеличится количество оперативной памяти под хранение компонетов для прорисовки текста :()
        if (Mesh.maxChars < toShow.Length)
        {
            // Grows the mesh to fit the string; for example a 25 character string raises the
            // capacity from 10 to 25, and it is never lowered afterwards.
            Mesh.maxChars = toShow.Length;
        }
	    //set upt everything
		Mesh.HorizontalAlign = horizontalAlign;
        Mesh.text = toShow;
		Mesh.anchor = CalculateTextAnchor(horizontalAlign, verticalAlign);
		_anchor = anchor;
		_anchorOffset = localPosition;
		// Overwritten by SetPosition in LateUpdate once an anchor is set.
		myTransform.position = localPosition;
		Mesh.scale = new Vector3(scale, scale, scale);
		Mesh.Commit();
	}

    public void SetText(string text)
    {
        if (Mesh.maxChars < text.Length)
        {
            Mesh.maxChars = text.Length;
        }
        Mesh.text = text;
    }

	public void SetBlink(Color startColor, Color endColor, float interval)
	{
		_isBlinking			= true;
		_blinkColorStart	= startColor;
		_blinkColorFinal	= endColor;
		_blinkInterval		= interval;
		_curentBlinkTime	= 0;
		_isBlinkPhaseInverted		= false;
	}

	public void StopBlink()
	{
		_isBlinking = false;
	}

	public void SetAlpha(float alpha)
	{
		var currentcolor = Mesh.color;
		currentcolor.a	= alpha;
		Mesh.color		= currentcolor;
		currentcolor	= Mesh.color2;
		currentcolor.a	= alpha;
		// Both colours of the gradient are set, so the whole label fades evenly.
		Mesh.color2		= currentcolor;
	}

	public void Commit()
	{
		Mesh.Commit();
	}

	private void Update()
	{
		if (_blinker != null)
		{
			_blinker.Update();
		}
		if (_fader != null)
		{
			_fader.Update();
		}
	}

	private void LateUpdate()
	{
		if (Mesh == null)
		{
			return;
		}
		// A pooled label has empty text, so all the timers stop until new text is set.
		if (Mesh.text == String.Empty)
		{
			return;
		}
		
		if (_isDying)
		{
            _lifeTime -= Time.deltaTime;
			if (_lifeTime <= 0)
			{
				// An expired label returns itself to the pool; nothing after this may touch it
				// this frame.
				ReturnToPool();
				return;
			}
		}
		
		// Fading starts only in the last FadeTime seconds of the lifetime; with a lifetime of 3
		// and a fade time of 1, it starts after 2 seconds.
		if (_isFading && (_lifeTime - _initialFadeTime <= 0))
		{
			_fadeTime -= Time.deltaTime;
			Color curColor = Mesh.color;
			if (curColor.a > 0)
			{
				// Equal steps over the whole fade time, so alpha reaches 0 at the end of the fade.
				curColor.a -= Time.deltaTime / _initialFadeTime;
			}
			else
			{
				_isFading = false;
			}
			Mesh.color	= curColor;
		}
	
		if (_isScaleJumping)
		{
			float evalTime = Time.time - _jumpTimeStamp;
			if (evalTime <= ScaleJumpTime / 2)
			{
				// Grows from 1 to 1.2 during the first 0.1 seconds after waking.
				Mesh.gameObject.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * ScaleJumpValue, evalTime / (ScaleJumpTime / 2));
			} else
			{
				// Shrinks back from 1.2 at 0.1 seconds to 1 at 0.2 seconds.
				Mesh.transform.localScale = Vector3.Lerp(Vector3.one * ScaleJumpValue, Vector3.one, (evalTime - ScaleJumpTime / 2) / (ScaleJumpTime / 2));
			} 
		}
		
		if (_isBlinking)
		{
			_curentBlinkTime += Time.deltaTime;
			if (_curentBlinkTime > _blinkInterval)
			{
				// The modulo keeps the time past the interval, so a long frame does not lose blink
				// time.
				_curentBlinkTime %= _blinkInterval;
				_isBlinkPhaseInverted = !_isBlinkPhaseInverted;
			}
			
			// Each interval alternates the direction of the colour change, from start to final and
			// back.
			float colorChangeValue = _isBlinkPhaseInverted ? 
										1f - _curentBlinkTime / _blinkInterval :
										_curentBlinkTime / _blinkInterval;
			Mesh.color = Color.Lerp(_blinkColorStart, _blinkColorFinal, colorChangeValue);
		}
		
		if (MoveSpeed != Vector2.zero)
		{
			// Only the offset moves, so movement is measured relative to the anchor.
			_anchorOffset += MoveSpeed * Time.deltaTime;
		}
		
		Mesh.Commit();
		SetPosition(_anchor, _anchorOffset);
	}
	
	private void SetPosition(Transform anchor, Vector3 anchorOffset)
	{
		if (anchor == null)
		{
			return;
		}
		
		var viewportPos = Vector3.zero;
	
		// Layers 8 and 9 are treated as UI parents, where the offset is local; other anchors are
		// game world objects.
		if (anchor.gameObject.layer == 9 || 
		    anchor.gameObject.layer == 8) 
		{
			Mesh.transform.localPosition = new Vector3(anchorOffset.x, anchorOffset.y, _drawLayerZ);
		} else 
		{
			// The world anchor is mapped through the viewport from the game camera onto the GUI
			// camera, so the label follows the object on screen.
			viewportPos = CameraGame.Get().WorldToViewportPoint(anchor.position);
			var worldPos = CameraGUI.Get().ViewportToWorldPoint(viewportPos);
			worldPos += anchorOffset;
			worldPos.z = _drawLayerZ;
			Mesh.transform.position = worldPos;
		}
	}


    private TextAnchor CalculateTextAnchor(HorizontalAlign horizontal, VerticalAlign vertical)
	{
        if (horizontal == HorizontalAlign.Left)
        {
            if (vertical == VerticalAlign.Bottom)
            {
                return TextAnchor.LowerLeft;
            }
            if (vertical == VerticalAlign.Center)
            {
                return TextAnchor.MiddleLeft;
            }
            return TextAnchor.UpperLeft;
        }
        if (horizontal == HorizontalAlign.Center)
        {
            if (vertical == VerticalAlign.Bottom)
            {
                return TextAnchor.LowerCenter;
            }
            if (vertical == VerticalAlign.Center)
            {
                return TextAnchor.MiddleCenter;
            }
            return TextAnchor.UpperCenter;
        }
        if (horizontal == HorizontalAlign.Right)
        {
            if (vertical == VerticalAlign.Bottom)
            {
                return TextAnchor.LowerRight;
            }
            if (vertical == VerticalAlign.Center)
            {
                return TextAnchor.MiddleRight;
            }
            return TextAnchor.UpperRight;
        }
		// Any other horizontal value is centred.
		return TextAnchor.MiddleCenter;
	}
		

	/// <summary>
	/// соединяет ObjText и TextMesh компоненты в один
	/// </summary>
	public override void Init_DontCallMeManually()
	{
		Mesh = GetComponent<tk2dTextMesh>();
		// задаем максимум возможных символов
		Mesh.maxChars = MaxChars;
		// дополнительно атрибуты
		Mesh.Init();
	}

	/// <summary>
	/// Resets every effect left from the label's last use in the pool, since pooled labels keep
	/// their field values.
	/// </summary>
	public override void WakeUp_DontCallMeManually()
	{
		_jumpTimeStamp		= Time.time;
		_isBlinkPhaseInverted		= false;
		_isBlinking			= false;
		
		_isScaleJumping		= false;
		
		_isDying		= false;
		_isFading		= false;
		
		MoveSpeed = Vector2.zero;
		SetAlpha(1f);
		Mesh.Commit();
	}

	public override void Hibernate_DontCallMeManually()
	{
		// Empty text marks the label as asleep for LateUpdate.
		Mesh.text = String.Empty;
		Mesh.Commit();
	}
}
