using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Controller of a radar tower, which powers the tiles around it instead of firing: a tile can be
/// built on only while it has radar power (Tile.Buildable). Tiles the map powers itself (around
/// the base) keep their power when radars go.
/// </summary>
public class RadarGunController : ShootController
{
    /// <summary>
    /// Radars awake now; a tile loses power only when none of them covers it any more.
    /// </summary>
    private static List<RadarGunController> _radars = new List<RadarGunController>();

    /// <summary>
    /// Tiles that had no power until a radar covered them.
    /// </summary>
    private static HashSet<Tile> _radarPoweredTiles = new HashSet<Tile>();

    private List<Tile> _coveredTiles = new List<Tile>();

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        // Radars destroyed with an earlier scene compare equal to null; with none left awake, no
        // tile of this map owes its power to a radar.
        _radars.RemoveAll(radar => radar == null);
        if (_radars.Count == 0)
        {
            _radarPoweredTiles.Clear();
        }
        _radars.Add(this);
        PowerTiles();
    }

    public override void Hibernate_DontCallMeManually()
    {
        _radars.Remove(this);
        UnpowerTiles();
        base.Hibernate_DontCallMeManually();
    }

    protected override void OnKitChanged()
    {
        UnpowerTiles();
        PowerTiles();
    }

    private void PowerTiles()
    {
        _coveredTiles = GetTilesInRange();
        foreach (Tile tile in _coveredTiles.Where(tile => !tile.HasRadarPower))
        {
            _radarPoweredTiles.Add(tile);
            tile.HasRadarPower = true;
        }
        Map.RefreshSelectionMode();
    }

    private void UnpowerTiles()
    {
        // A radar taken from the pool only to read its type was never woken and covers nothing.
        if (_coveredTiles.Count == 0)
        {
            return;
        }

        List<Tile> tiles = _coveredTiles;
        _coveredTiles = new List<Tile>();
        foreach (Tile tile in tiles
            .Where(tile => _radarPoweredTiles.Contains(tile) && !_radars.Any(radar => radar._coveredTiles.Contains(tile))))
        {
            _radarPoweredTiles.Remove(tile);
            tile.HasRadarPower = false;
        }
        Map.RefreshSelectionMode();
    }
}
