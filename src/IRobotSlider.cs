using UnityEngine;

/// <summary>
/// A robot hand stage that slides out to an offset and back in over a given time.
/// </summary>
public interface IRobotSlider
{
    void SlideIn(float time);

    void SlideOut(float time, Vector2 targetOffset);
}
