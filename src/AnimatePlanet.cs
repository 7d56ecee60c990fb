/*
 * Spins the object each frame about its up vector by RotationSpeedFactor/30 degrees per second, so
 * the default 5 gives about 0.17.
 */
using UnityEngine;

public class AnimatePlanet : MonoBehaviour
{
    private Transform m_Transform;
    
    public float RotationSpeedFactor = 5f;

    private void Awake()
    {
        m_Transform = transform;
    }

    [ExecuteInEditMode]
    private void Update()
    {
        var delta = Time.deltaTime * RotationSpeedFactor/30;

        transform.Rotate(m_Transform.up, delta);
    }
}
