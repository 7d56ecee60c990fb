using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy unit on the map (Container.Unit); keeps the list of living units and its kill reward.
/// A killed unit raises EventManager.onUnitKill, one that reaches the base raises onUnitEnterBase
/// and costs a life; both then go back to the pool.
/// </summary>
public class UnitController : ContainerComponent
{
    /// <summary>
    /// Kit of the unit in the settings; iMove loads the speeds of the same kit.
    /// </summary>
    private const int Kit = 1;

    /// <summary>
    /// Tech pickup dropped where the unit is killed; none when empty.
    /// </summary>
    public GameObject TechBoxPrefab;

    static UnitController()
    {
        unitList = new List<Container>();
    }

    /// <summary>
    /// Number of living units.
    /// </summary>
    public static int UnitCount { get; set; }

    public static List<Container> unitList { get; private set; }

    /// <summary>
    /// The unit's kit in the settings: its hit points and bounty.
    /// </summary>
    public XmlUnitKit Settings
    {
        get { return GameSettings.settings.parsed_unit_list[parentContainer.Move.XmlTagUnitType].parsed_kit_list[Kit]; }
    }

    public override void WakeUp_DontCallMeManually()
    {
        unitList.Add(parentContainer);
        UnitCount++;
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (unitList.Remove(parentContainer))
        {
            UnitCount--;
        }
    }

    /// <summary>
    /// The bounty paid for killing the unit.
    /// </summary>
    public float getCost()
    {
        return Settings.cost;
    }

    /// <summary>
    /// Called by HPController when the hit points run out.
    /// </summary>
    public void Kill()
    {
        if (EventManager.onUnitKill != null)
        {
            EventManager.onUnitKill(parentContainer);
        }
        if (TechBoxPrefab != null)
        {
            ObjectPool.Get(TechBoxPrefab).WakeUp(myTransform.position);
        }
        parentContainer.ReturnToPool();
    }

    /// <summary>
    /// Called by the unit's iMove when it reaches the base: the gate falls and a life is lost.
    /// </summary>
    public void EnterBase()
    {
        if (EventManager.onUnitEnterBase != null)
        {
            EventManager.onUnitEnterBase(parentContainer);
        }
        GamePlay.IsGateDestroyed = true;
        GamePlay.DecreaseLives();
        parentContainer.ReturnToPool();
    }
}
