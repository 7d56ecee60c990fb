using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weapon of a combat tower: every reload it shoots the nearest living enemy unit in range, and
/// its kit's damage is added to the tower's experience. While awake it counts itself on the tiles
/// in its range for the tower combos. Subclasses add effects to each shot.
/// </summary>
public class TowerGunController : ShootController
{
    /// <summary>
    /// The unit the current shot goes to.
    /// </summary>
    protected Container target;

    private float _reloadTimer;
    private List<Tile> _searchedTiles = new List<Tile>();

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        _reloadTimer = 0f;
        AddSearching();
    }

    public override void Hibernate_DontCallMeManually()
    {
        RemoveSearching();
        target = null;
        base.Hibernate_DontCallMeManually();
    }

    protected override void OnKitChanged()
    {
        RemoveSearching();
        AddSearching();
    }

    private void Update()
    {
        // Pooled copies that are not woken up do nothing.
        if (parentContainer == null || !parentContainer.alive)
        {
            return;
        }

        _reloadTimer -= Time.deltaTime;
        if (_reloadTimer > 0f)
        {
            return;
        }

        target = FindTarget();
        if (target != null)
        {
            shoot();
            _reloadTimer = ReloadTime;
        }
    }

    /// <summary>
    /// Nearest alive non-player unit with hit points within Radius, or null.
    /// </summary>
    private Container FindTarget()
    {
        Vector3 position = parentContainer.myTransform.position;
        float radius = Radius;
        Container nearest = null;
        float nearestDistance = float.MaxValue;

        foreach (Container unit in UnitController.unitList)
        {
            if (unit == null || !unit.alive || unit.HP == null || unit.FriendlyStatus == FriendlyStatuses.Player)
            {
                continue;
            }

            float distance = GroundDistance(unit.myTransform.position, position);
            if (distance <= radius && distance < nearestDistance)
            {
                nearest = unit;
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    /// <summary>
    /// Deals the kit's damage to target.
    /// </summary>
    protected virtual void shoot()
    {
        float damage = Kit.damage;
        Ranking.AddExperience(damage);
        ShotFired();
        target.HP.receiveDamage(CastableEffectType.KineticDamage, damage);
    }

    private void AddSearching()
    {
        _searchedTiles = GetTilesInRange();
        foreach (Tile tile in _searchedTiles)
        {
            tile.AddSearchingTower(UnitType);
        }
    }

    private void RemoveSearching()
    {
        foreach (Tile tile in _searchedTiles)
        {
            tile.RemoveSearchingTower(UnitType);
        }
        _searchedTiles.Clear();
    }
}
