using UnityEngine;

/// <summary>
/// Fades an IAlphaChangable linearly to a target alpha over a time; its owner calls Update every
/// frame. It runs on real time, so fades go on while the game is paused (time scale 0).
/// </summary>
public class Fader
{
    private readonly IAlphaChangable _target;
    private bool _fading;
    private float _startAlpha;
    private float _targetAlpha;
    private float _startTime;
    private float _time;

    public Fader(IAlphaChangable target)
    {
        _target = target;
    }

    /// <summary>
    /// Starts a fade from the current alpha; a time of 0 or less sets the alpha at once.
    /// </summary>
    public void Fade(float targetAlpha, float time)
    {
        if (time <= 0f)
        {
            _fading = false;
            _target.SetAlpha(targetAlpha);
            return;
        }
        _fading = true;
        _startAlpha = _target.CurrentAlpha;
        _targetAlpha = targetAlpha;
        _startTime = Time.realtimeSinceStartup;
        _time = time;
    }

    public void Update()
    {
        if (!_fading)
        {
            return;
        }
        float t = Mathf.Clamp01((Time.realtimeSinceStartup - _startTime) / _time);
        _target.SetAlpha(Mathf.Lerp(_startAlpha, _targetAlpha, t));
        if (t >= 1f)
        {
            _fading = false;
        }
    }
}
