using UnityEngine;

/// <summary>
/// Row of lamps (the images of its object and children) on a sliding menu panel; when blinking,
/// the lamps light one after another, each for BlinkDuration, and the run repeats.
/// </summary>
public class LampBlock : ContainerComponent
{
    public float BlinkDuration;

    /// <summary>
    /// Starts the running light, from the last lamp back when inverted, and returns the time one
    /// run takes, after which it starts again.
    /// </summary>
    public float Blink(bool inverted)
    {
        ImageBase[] lamps = GetComponentsInChildren<ImageBase>();
        float interval = BlinkDuration * Mathf.Max(1, lamps.Length);
        float now = Time.realtimeSinceStartup;
        for (int i = 0; i < lamps.Length; i++)
        {
            Blinker blinker = lamps[inverted ? lamps.Length - 1 - i : i].Blinker;
            blinker.BlinkDuration = BlinkDuration;
            blinker.BlinkInterval = interval;
            blinker.Looped = true;
            blinker.Blink(now + i * BlinkDuration);
        }
        return interval;
    }

    public void StopBlinking()
    {
        foreach (ImageBase lamp in GetComponentsInChildren<ImageBase>())
        {
            lamp.Blinker.StopBlink(0f);
        }
    }
}
