using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tower placed by the player (Container.Tower); keeps the list of towers, is selected through
/// TowerCollider and can be sold. While awake it occupies the tile it stands on, so nothing else
/// is built there and units cannot enter it.
/// </summary>
public class TowerController : ContainerComponent
{
    static TowerController()
    {
        towerList = new List<Container>();
    }

    /// <summary>
    /// Towers awake now (and, until the next tower wakes, destroyed ones of an earlier scene).
    /// </summary>
    public static List<Container> towerList { get; private set; }

    private Tile _tile;

    public override void WakeUp_DontCallMeManually()
    {
        // Towers destroyed with an earlier scene compare equal to null.
        towerList.RemoveAll(tower => tower == null);
        towerList.Add(parentContainer);
        _tile = Map.Tiles[parentContainer.myTransform.position];
        _tile.Unit = parentContainer;
        Pathing.refreshWaveMaps();
        Map.RefreshSelectionMode();
    }

    public override void Hibernate_DontCallMeManually()
    {
        towerList.Remove(parentContainer);
        if (_tile != null)
        {
            _tile.Unit = null;
            _tile = null;
            Pathing.refreshWaveMaps();
            Map.RefreshSelectionMode();
        }
    }

    /// <summary>
    /// Opens the upgrade menu for this tower.
    /// </summary>
    public void OnSelect()
    {
        myGUI.ShowMenu("MenuUpgradeTurret");
        myGUI.Command(iTween.Hash("TurretSelected", parentContainer));
    }

    /// <summary>
    /// Removes the tower; the refund is paid by the caller (ButtonSell).
    /// </summary>
    public void Sell()
    {
        if (EventManager.onTowerSell != null)
        {
            EventManager.onTowerSell(parentContainer);
        }
        parentContainer.ReturnToPool();
    }

    /// <summary>
    /// Puts the given turret prefab in this tower's place (an upgrade) and returns this tower to
    /// the pool.
    /// </summary>
    public void Replace(GameObject turret)
    {
        Vector3 position = _tile.Center;
        parentContainer.ReturnToPool();

        Container newTurret = ObjectPool.Get(turret);
        newTurret.WakeUp(position);
        if (EventManager.onTowerCreate != null)
        {
            EventManager.onTowerCreate(newTurret);
        }
    }
}
