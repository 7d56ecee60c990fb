using UnityEngine;

/// <summary>
/// Starts and stops the particle emitters of a unit, such as its dust while it moves. Nothing is
/// drawn here, so it only keeps whether it emits.
/// </summary>
public class ParticleStarter : MonoBehaviour
{
    public bool Emitting { get; private set; }

    public void StartEmit()
    {
        Emitting = true;
    }

    public void StopEmit()
    {
        Emitting = false;
    }
}
