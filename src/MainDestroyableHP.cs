using System.Collections.Generic;

/// <summary>
/// Hit points of the enemy's main buildings in the current mission (the target of a destroy
/// mission); no mission in the settings is one, so none are listed.
/// </summary>
public static class MainDestroyableHP
{
    private static readonly List<HPController> _parts = new List<HPController>();

    /// <summary>
    /// Hit points left in percent, rounded down; 100 while the map has no such building.
    /// </summary>
    public static int HPPercentage
    {
        get
        {
            float left = 0f;
            float full = 0f;
            foreach (HPController part in _parts)
            {
                left += part.CurrentHP;
                full += part.HitPoints;
            }
            return full > 0f ? (int)(left / full * 100f) : 100;
        }
    }

    public static void Reset()
    {
        _parts.Clear();
    }
}
