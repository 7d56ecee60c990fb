using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weapon of a tower or unit (Container.Shoot): its unit type, rank and fast-shooting boost.
/// A type listed among the buildings gets a Ranking on every wake-up, starting at the building's
/// minKit; for other types (units) Ranking is null and Rank is 0.
/// </summary>
public class ShootController : ContainerComponent
{
    public XmlTagsUnitType UnitType;

    private float _fastShootingEnd;
    private int _fastShotsLeft;
    private float _fastReload;
    private bool _frenzy;

    /// <summary>
    /// The current kit index, which also indexes the building's kit_list.
    /// </summary>
    public int Rank
    {
        get { return Ranking != null ? Ranking.CurrentKit : 0; }
    }

    public RankingController Ranking { get; private set; }

    /// <summary>
    /// Settings of the current kit.
    /// </summary>
    protected XmlBuildingKit Kit
    {
        get { return GameSettings.settings.parsed_building_list[UnitType].kit_list[Rank]; }
    }

    /// <summary>
    /// Range in cells: the kit radius plus the skill bonus, as the build menu's range marker shows.
    /// </summary>
    protected float Radius
    {
        get { return Kit.radius + GamePlay.SkillManager.GetSkillBonusRadiusFactor(UnitType); }
    }

    /// <summary>
    /// Seconds between shots: the kit's reload (halved during a frenzy), or the boost's reload
    /// while a boost lasts and is shorter.
    /// </summary>
    protected float ReloadTime
    {
        get
        {
            float reload = _frenzy ? Kit.reload / 2f : Kit.reload;
            bool fast = _fastShotsLeft > 0 && Time.time < _fastShootingEnd;
            return fast ? Mathf.Min(reload, _fastReload) : reload;
        }
    }

    public override void WakeUp_DontCallMeManually()
    {
        XmlBuilding building;
        Ranking = GameSettings.settings.parsed_building_list.TryGetValue(UnitType, out building)
            ? new RankingController(building, OnKitChanged)
            : null;
        _fastShotsLeft = 0;
        _frenzy = false;
        // The frenzy (ButtonFrenzy) makes every tower fire twice as fast while it lasts.
        EventManager.FrenzyStarted += OnFrenzyStarted;
        EventManager.FrenzyEnded += OnFrenzyEnded;
    }

    public override void Hibernate_DontCallMeManually()
    {
        EventManager.FrenzyStarted -= OnFrenzyStarted;
        EventManager.FrenzyEnded -= OnFrenzyEnded;
    }

    private void OnFrenzyStarted()
    {
        _frenzy = true;
    }

    private void OnFrenzyEnded()
    {
        _frenzy = false;
    }

    /// <summary>
    /// The diamond rapid-fire boost: for the next duration seconds, and at most shots shots, the
    /// tower fires every reload seconds (BuildMenuButtonFire: 10 s, 100 shots, 0.1 s).
    /// </summary>
    public void EnableFastShooting(int duration, int shots, float reload)
    {
        _fastShootingEnd = Time.time + duration;
        _fastShotsLeft = shots;
        _fastReload = reload;
    }

    /// <summary>
    /// Counts a shot against the boost.
    /// </summary>
    protected void ShotFired()
    {
        if (_fastShotsLeft > 0)
        {
            _fastShotsLeft--;
        }
    }

    /// <summary>
    /// Called after a promotion, when the kit (and with it the radius) has changed.
    /// </summary>
    protected virtual void OnKitChanged()
    {
    }

    /// <summary>
    /// The map tiles whose centres lie within Radius of the tower, measured on the ground plane.
    /// </summary>
    protected List<Tile> GetTilesInRange()
    {
        List<Tile> tiles = new List<Tile>();
        Vector3 position = parentContainer.myTransform.position;
        float radius = Radius;

        int minX = Mathf.Max(0, Mathf.FloorToInt(position.x - radius));
        int maxX = Mathf.Min(Map.Width - 1, Mathf.FloorToInt(position.x + radius));
        int minZ = Mathf.Max(0, Mathf.FloorToInt(position.z - radius));
        int maxZ = Mathf.Min(Map.Length - 1, Mathf.FloorToInt(position.z + radius));

        for (int x = minX; x <= maxX; x++)
        {
            for (int z = minZ; z <= maxZ; z++)
            {
                Vector3 center = new Vector3(x + Const.HalfCell, 0f, z + Const.HalfCell);
                if (GroundDistance(center, position) <= radius)
                {
                    tiles.Add(Map.Tiles[center]);
                }
            }
        }
        return tiles;
    }

    protected static float GroundDistance(Vector3 a, Vector3 b)
    {
        return new Vector2(a.x - b.x, a.z - b.z).magnitude;
    }
}
