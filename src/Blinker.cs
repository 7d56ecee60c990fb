using UnityEngine;

/// <summary>
/// Makes an IAlphaChangable blink: from the start time, each blink takes the alpha from 0 up to 1
/// and back to 0 over BlinkDuration; a looped blinker blinks again every BlinkInterval. Between
/// blinks the alpha is 0. It runs on real time (Time.realtimeSinceStartup); its owner calls Update
/// every frame.
/// </summary>
public class Blinker
{
    private readonly IAlphaChangable _target;
    private bool _blinking;
    private float _startTime;

    public Blinker(IAlphaChangable target)
    {
        _target = target;
    }

    public float BlinkDuration { get; set; }

    public float BlinkInterval { get; set; }

    public bool Looped { get; set; }

    /// <summary>
    /// Starts blinking now.
    /// </summary>
    public void Blink()
    {
        Blink(Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Starts blinking at startTime, a Time.realtimeSinceStartup value; the alpha is 0 until then.
    /// </summary>
    public void Blink(float startTime)
    {
        _blinking = true;
        _startTime = startTime;
    }

    /// <summary>
    /// Stops blinking, leaving the alpha at 0.
    /// </summary>
    public void StopBlink()
    {
        StopBlink(0f);
    }

    public void StopBlink(float alpha)
    {
        _blinking = false;
        _target.SetAlpha(alpha);
    }

    public void Update()
    {
        if (!_blinking)
        {
            return;
        }
        float elapsed = Time.realtimeSinceStartup - _startTime;
        if (elapsed < 0f)
        {
            _target.SetAlpha(0f);
            return;
        }
        if (Looped && BlinkInterval > 0f)
        {
            elapsed %= BlinkInterval;
        }
        if (elapsed >= BlinkDuration)
        {
            _target.SetAlpha(0f);
            if (!Looped)
            {
                _blinking = false;
            }
            return;
        }
        // Up during the first half of the blink, down during the second.
        float phase = elapsed / BlinkDuration;
        _target.SetAlpha(phase < 0.5f ? phase * 2f : (1f - phase) * 2f);
    }
}
