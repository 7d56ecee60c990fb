/*
 * Spawns a row of blinking LEDs from a pooled prefab when the content wakes, returns them to the
 * pool when it hibernates, and freezes their blinking when the content is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionsFadeableContent : FadeableContainerComponent
{
	[SerializeField]
	private GameObject		_ledPrefab;
	[SerializeField]
	private int				_ledsCount = 3;
	[SerializeField]
	private Vector2			_ledPosition = Vector2.zero;
	[SerializeField]
	private Vector2			_ledOffset = new Vector2(-16f, 0);
	[SerializeField]
	private float			_ledBlinkDuration = 1f;
	[SerializeField]
	private float			_ledBlinkInterval = 1f;
	[SerializeField]
	private MenuTowerButtonLedStates _enabledState = MenuTowerButtonLedStates.BlueActive;
	
	private List<Container> _blinkingLeds = new List<Container>();

	public override void WakeUp_DontCallMeManually()
	{
		// Each LED sits one _ledOffset further from _ledPosition; with the defaults, three LEDs
		// land at x offsets 0, -16 and -32.
		Vector2 offset = Vector2.zero;
		for (int i = 0; i < _ledsCount; i++)
		{
			Container led = ObjectPool.Get(_ledPrefab);
			led.WakeUp(this.myTransform, _ledPosition + offset);
			ImageObjectAnimated animated = led.myGameObject.GetComponent<ImageObjectAnimated>();
			animated.SetFrame((int)_enabledState);
			animated.Blinker.BlinkDuration = _ledBlinkDuration;
			animated.Blinker.BlinkInterval = _ledBlinkInterval;
			animated.Blinker.Looped = true;
			// StopBlink(0f) clears any blink left on a pooled LED before a looped blink starts at
			// the current real time.
			animated.Blinker.StopBlink(0f);
			animated.Blinker.Blink(Time.realtimeSinceStartup);
			_blinkingLeds.Add(led);
			offset += _ledOffset;
		}
		base.WakeUp_DontCallMeManually();
	}
	
	public override void Hibernate_DontCallMeManually()
	{
		foreach (Container led in _blinkingLeds)
		{
			led.ReturnToPool();
		}
		_blinkingLeds.Clear();
		base.Hibernate_DontCallMeManually();
	}
	
	public override void OnContentHide()
	{
		if (_blinkingLeds != null)
		{
			foreach (Container led in _blinkingLeds)
			{
				// Each LED stops at the alpha it had, so it keeps that brightness instead of
				// jumping.
				float alpha = led.Image.CurrentAlpha;
				led.Image.Blinker.StopBlink(alpha);
			}
		}
	}
}
