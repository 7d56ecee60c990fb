/*
 * Adds an optional pooled blink overlay to a button. On wake-up it takes a container from the
 * pool, sizes it relative to the button, attaches it and copies the serialized timing settings
 * into its Blinker, optionally starting at once. On hibernate the overlay goes back to the pool
 * before the base hibernation runs.
 */
using UnityEngine;

public abstract class BlinkingButton : ButtonBase, IBlinkable
{
	public Container _blink;

	[SerializeField]
	public GameObject _blinkPrefab;

	[SerializeField]
	private float _blinkSizeMiltiplier = 1.2f;

	[SerializeField]
	private Color _blinkBackgroundColor = Color.white;

	[SerializeField]
	private float _blinkDuration = 0.5f;

	[SerializeField]
	private float _blinkInterval = 2f;

	[SerializeField]
	private bool _blinkLooped;

	[SerializeField]
	private bool _autostartBlink;

	/// <summary>
	/// Null when no overlay was taken from the pool or it has no Image, so callers must check
	/// before use.
	/// </summary>
	public Blinker Blinker
	{
		get
		{
			if (_blink == null || _blink.Image == null)
			{
				return null;
			}
			return _blink.Image.Blinker;
		}
	}

	public override void WakeUp_DontCallMeManually()
	{
		base.WakeUp_DontCallMeManually();
		if (!(_blinkPrefab == null))
		{
			_blink = ObjectPool.Get(_blinkPrefab);
			// The overlay scales with the button, so a multiplier of 1.2 makes it 20% larger than
			// the button.
			_blink.ImageObject.SetImageSize(ButtonSize * _blinkSizeMiltiplier);
			_blink.WakeUp(myTransform, Vector3.zero);
			_blink.ImageObject.SetColor(_blinkBackgroundColor);
			Blinker.BlinkDuration = _blinkDuration;
			Blinker.BlinkInterval = _blinkInterval;
			Blinker.Looped = _blinkLooped;
			if (_autostartBlink)
			{
				// Real time is used, so the blink start is not affected by game time scaling.
				Blinker.Blink(Time.realtimeSinceStartup);
			}
		}
	}

	public override void Hibernate_DontCallMeManually()
	{
		if (_blink != null)
		{
			_blink.ReturnToPool();
			_blink = null;
		}
		base.Hibernate_DontCallMeManually();
	}
}
