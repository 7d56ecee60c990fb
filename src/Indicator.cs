/*
 * Holds an integer value shown as small text beside a pooled half-scale icon. Setting Value only
 * marks it changed; Update draws it later, creating the text on the first change and reusing it
 * afterwards.
 */
using UnityEngine;
using System.Globalization;

public class Indicator
{
	private int _val = 0;
	private ToolkitTextComponent _representation = null;
	private bool _changed = false;
	private readonly Container _icon;

	public Indicator(GameObject icon, Vector3 pos, Transform parentTransform)
	{
		_icon = ObjectPool.Get(icon);
		_icon.myTransform.parent = parentTransform;
		_icon.WakeUp(pos);
		_icon.myTransform.localScale = new Vector3(0.5f, 0.5f, 1);
	}

	public int Value
	{
		get
		{
			return _val;
		}
		set
		{
			// The value is marked changed even when it is equal, so the next Update redraws it
			// anyway.
			_changed = true;
			_val = value;
		}
	}

	public void Update()
	{
		if (_changed)
		{
			if (_representation == null)
			{
				_representation = Strings.Create(_val.ToString(CultureInfo.InvariantCulture), _icon.myGameObject.transform, new Vector3(18, 0), HorizontalAlign.Left, VerticalAlign.Center, FontType.Small, 1, TextAnchor.MiddleLeft);
				_representation.DrawLayer = SpriteLayer.l17_Hud;
				_representation.Mesh.color =  Color.white;
				_representation.Commit();
			}
			else
			{
				_representation.SetText(_val.ToString(CultureInfo.InvariantCulture));
			}

			_changed = false;
		}
	}
}
