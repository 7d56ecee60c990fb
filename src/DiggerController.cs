using UnityEngine;

/// <summary>
/// Digger that prepares a tile and then spawns the turret the build menu chose. It holds the tile
/// while digging, then wakes the turret at the tile centre, raises onTowerCreate and goes back to
/// the pool.
/// </summary>
public class DiggerController : ContainerComponent
{
    /// <summary>
    /// Seconds of digging before the turret appears.
    /// </summary>
    public float digTime = 1f;

    private GameObject _turretToSpawn;
    private Tile _tile;
    private float _timer;

    public override void Hibernate_DontCallMeManually()
    {
        _turretToSpawn = null;
    }

    /// <summary>
    /// Starts digging at the digger's tile; the digger must be woken up there first.
    /// </summary>
    public void setTurretToSpawn(GameObject turret)
    {
        _turretToSpawn = turret;
        _timer = digTime;
        _tile = Map.Tiles[parentContainer.myTransform.position];
        _tile.Unit = parentContainer;
    }

    private void Update()
    {
        if (_turretToSpawn == null)
        {
            return;
        }

        _timer -= Time.deltaTime;
        if (_timer > 0f)
        {
            return;
        }

        GameObject turretPrefab = _turretToSpawn;
        _turretToSpawn = null;
        _tile.Unit = null;

        Container turret = ObjectPool.Get(turretPrefab);
        turret.WakeUp(_tile.Center);
        if (EventManager.onTowerCreate != null)
        {
            EventManager.onTowerCreate(turret);
        }

        ReturnToPool();
    }
}
