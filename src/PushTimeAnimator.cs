/*
 * Plays a named legacy animation on a child object in real time. Wake-up records the start time
 * and plays the clip. Update sets the clip's time to the seconds elapsed since wake-up and samples
 * it, so playback ignores Time.timeScale. Hibernate stops the clip.
 */
using UnityEngine;

public class PushTimeAnimator : ContainerComponent
{
	[SerializeField]
	private string _animationName = string.Empty;

	private AnimationState _targetAnimation;

	private Animation _animatedObject;

	private float _realtimeStart;

	public override void Init_DontCallMeManually()
	{
	}

	public override void WakeUp_DontCallMeManually()
	{
		_realtimeStart = Time.realtimeSinceStartup;
		if (string.IsNullOrEmpty(_animationName))
		{
			return;
		}
		_animatedObject = GetComponentInChildren<Animation>();
		if (!(_animatedObject == null))
		{
			try
			{
				// A missing clip is caught and logged only in debug builds, and the animator then
				// stays idle.
				_targetAnimation = _animatedObject[_animationName];
				_animatedObject.Play(_animationName);
			}
			catch
			{
				if (Debug.isDebugBuild)
				{
					Debug.LogError(string.Format("PushAnimator: animation {0} not found!", _animationName));
				}
			}
		}
	}

	public override void Hibernate_DontCallMeManually()
	{
		if (!(_animatedObject == null) && !(_targetAnimation == null))
		{
			try
			{
				_animatedObject.Stop(_animationName);
			}
			catch
			{
			}
		}
	}

	private void Update()
	{
		if (!(_targetAnimation == null) && !(_animatedObject == null))
		{
			// Three seconds after wake-up the clip is posed at time 3, whatever the game speed.
			_targetAnimation.time = Time.realtimeSinceStartup - _realtimeStart;
			_animatedObject.Sample();
		}
	}
}
