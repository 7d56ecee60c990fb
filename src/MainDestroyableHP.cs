using System.Collections.Generic;

/// <summary>
/// Hit points of the enemy's main buildings in the current mission (the target of a destroy
/// mission): the HPControllers marked MainDestroyable that have woken on the map.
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

    /// <summary>
    /// True once the map had such buildings and every one of them is destroyed.
    /// </summary>
    public static bool Destroyed
    {
        get { return _parts.Count > 0 && _parts.TrueForAll(part => part.CurrentHP <= 0f); }
    }

    public static void Add(HPController part)
    {
        if (!_parts.Contains(part))
        {
            _parts.Add(part);
        }
    }

    public static void Reset()
    {
        _parts.Clear();
    }
}
