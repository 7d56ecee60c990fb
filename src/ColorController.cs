using UnityEngine;

/// <summary>
/// Tints a tower to show whether it is the one selected in the upgrade menu (Container.Color).
/// </summary>
public class ColorController : ContainerComponent
{
    private static readonly Color SelectedTint = Color.yellow;

    /// <summary>
    /// Tints every renderer of the tower yellow, or back to white.
    /// </summary>
    public bool Selected
    {
        set
        {
            foreach (Renderer item in GetComponentsInChildren<Renderer>())
            {
                item.material.color = value ? SelectedTint : Color.white;
            }
        }
    }
}
