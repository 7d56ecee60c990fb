using UnityEngine;

/// <summary>
/// Starts and stops the particle emitters of a unit, such as its dust while it moves. Nothing is
/// drawn here, so it does nothing.
/// </summary>
public class ParticleStarter : MonoBehaviour
{
    public void StartEmit()
    {
    }

    public void StopEmit()
    {
    }
}
