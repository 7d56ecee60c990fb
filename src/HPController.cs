using UnityEngine;

/// <summary>
/// Hit points of a unit or building (Container.HP): takes damage until it is destroyed. A unit's
/// hit points come from its kit in the settings, a building's from HitPoints.
/// </summary>
public class HPController : ContainerComponent
{
    /// <summary>
    /// Set while the unit is slowed (iMove.SetTimePerCellBonus), which the Vulnerability skill
    /// works on.
    /// </summary>
    public bool isVulnerable;

    /// <summary>
    /// Full hit points of a building; a unit takes its own from the settings.
    /// </summary>
    public float HitPoints;

    public float CurrentHP { get; private set; }

    public override void WakeUp_DontCallMeManually()
    {
        if (parentContainer.Unit != null)
        {
            HitPoints = parentContainer.Unit.Settings.hp;
        }
        CurrentHP = HitPoints;
    }

    /// <summary>
    /// Takes amount off the hit points; at zero a unit is killed and a building is destroyed
    /// (a bridge tells its tiles first), and both go back to the pool.
    /// </summary>
    public void receiveDamage(CastableEffectType type, float amount)
    {
        if (CurrentHP <= 0f)
        {
            return;
        }
        CurrentHP = Mathf.Max(0f, CurrentHP - amount);
        if (CurrentHP > 0f)
        {
            return;
        }

        if (parentContainer.Unit != null)
        {
            parentContainer.Unit.Kill();
            return;
        }
        Bridge bridge = parentContainer.myGameObject.GetComponentInChildren<Bridge>();
        if (bridge != null)
        {
            bridge.Collapse();
        }
        parentContainer.ReturnToPool();
    }
}
