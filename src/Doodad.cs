using UnityEngine;

/// <summary>
/// Decoration standing on a tile (a pooled object) that can be disturbed or collapse.
/// </summary>
public class Doodad : MonoBehaviour
{
    public bool Disturbed { get; private set; }

    /// <summary>
    /// Tilts the doodad once, as a unit passing through knocks it; an instant disturbance knocks
    /// it flat.
    /// </summary>
    public void Disturb(bool isInstant)
    {
        if (Disturbed)
        {
            return;
        }
        Disturbed = true;
        transform.Rotate(isInstant ? 90f : 30f, 0f, 0f);
    }

    /// <summary>
    /// Returns the doodad to the pool; true when it was removed.
    /// </summary>
    public bool Collapse()
    {
        Disturbed = false;
        transform.rotation = Quaternion.identity;
        GetComponent<Container>().ReturnToPool();
        return true;
    }
}
