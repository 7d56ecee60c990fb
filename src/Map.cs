using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mission map: loads the level's tiles, holds their size and parents, and shows which tiles
/// a turret can be built on. The level is scene content set in the inspector: the size, the
/// terrain of each cell, the base (rally point), where units appear, the unit prefabs and the
/// pooled objects placed on the map. A map of size 0 has no tiles.
/// </summary>
public class Map : MonoBehaviour
{
    public int MapWidth;
    public int MapLength;

    /// <summary>
    /// Terrain of each cell, row by row (index x + z * MapWidth); cells past the end are Rock. A
    /// value with the Buildable flag is a Plato cell.
    /// </summary>
    public TerrainType[] Terrain;

    /// <summary>
    /// Landscape object put on every cell; it also gives the cell its touch collider.
    /// </summary>
    public GameObject LandscapePrefab;

    /// <summary>
    /// Marker shown on the cells a turret can be built on while SelectionMode is on.
    /// </summary>
    public GameObject GridCellPrefab;

    /// <summary>
    /// The player's base, which units head for; its cell is RallyCell.
    /// </summary>
    public Vector3 RallyPosition;

    /// <summary>
    /// Cells whose centre lies within this many cells of the base have radar power, so turrets can
    /// be built there.
    /// </summary>
    public float BaseRadarRadius;

    /// <summary>
    /// Where units appear when the map has no Spawn cell.
    /// </summary>
    public Vector3 SpawnPosition;

    /// <summary>
    /// The enemy unit prefabs, told apart by their iMove.XmlTagUnitType.
    /// </summary>
    public GameObject[] UnitPrefabs;

    /// <summary>
    /// Pooled objects placed on the map when it loads (buildings, bridges, doodads, TileSetters),
    /// each at the position of the same index.
    /// </summary>
    public GameObject[] ObjectPrefabs;
    public Vector3[] ObjectPositions;

    /// <summary>
    /// Money to earn in a mine mission (VictoryTrigger.MoneyNeeded).
    /// </summary>
    public int MoneyNeeded;

    private static bool _selectionMode;
    private readonly List<Tile> _spawnTiles = new List<Tile>();
    private int _nextSpawn;

    public static Map Instance { get; private set; }

    public static int Width { get; private set; }

    public static int Length { get; private set; }

    public static Helpers.TileCollection Tiles { get; private set; }

    /// <summary>
    /// Cell the enemy units head for.
    /// </summary>
    public static Cell RallyCell { get; private set; }

    public static Transform TransformLandscape { get; private set; }

    public static Transform TransformDoodads { get; private set; }

    /// <summary>
    /// While on, the cells a turret can be built on carry a grid marker.
    /// </summary>
    public static bool SelectionMode
    {
        set
        {
            _selectionMode = value;
            ShowSelection();
        }
    }

    public bool Loaded { get; private set; }

    /// <summary>
    /// Shows the grid markers again for the tiles as they are now, and tells the build menu.
    /// </summary>
    public static void RefreshSelectionMode()
    {
        ShowSelection();
        if (EventManager.onMapSelectionRefresh != null)
        {
            EventManager.onMapSelectionRefresh(_selectionMode);
        }
    }

    public static void RemoveTileSelection()
    {
        for (int x = 0; x < Width; x++)
        {
            for (int z = 0; z < Length; z++)
            {
                Tiles[x, z].RemoveGridCell();
            }
        }
    }

    /// <summary>
    /// Builds the tiles and resets the mission's waves, units and path maps; done in one call.
    /// </summary>
    public void LoadMap()
    {
        Instance = this;
        Width = MapWidth;
        Length = MapLength;
        RallyCell = new Cell(Mathf.FloorToInt(RallyPosition.x), Mathf.FloorToInt(RallyPosition.z));
        TransformLandscape = new GameObject("Landscape").transform;
        TransformLandscape.parent = transform;
        TransformDoodads = new GameObject("Doodads").transform;
        TransformDoodads.parent = transform;
        _selectionMode = false;

        MainDestroyableHP.Reset();
        UnitsWave.Reset();

        Tiles = new Helpers.TileCollection(Width, Length);
        _spawnTiles.Clear();
        for (int z = 0; z < Length; z++)
        {
            for (int x = 0; x < Width; x++)
            {
                Tile tile = Tiles[x, z];
                int index = x + z * Width;
                TerrainType terrain = Terrain != null && index < Terrain.Length ? Terrain[index] : TerrainType.Rock;
                tile.TerrType = terrain & ~TerrainType.Buildable;
                if (tile.TerrType == TerrainType.Spawn)
                {
                    _spawnTiles.Add(tile);
                }
                Vector2 toBase = new Vector2(tile.Center.x - RallyPosition.x, tile.Center.z - RallyPosition.z);
                tile.HasRadarPower = toBase.magnitude <= BaseRadarRadius;
                if (LandscapePrefab != null)
                {
                    tile.LandscapePrefab = LandscapePrefab;
                }
            }
        }

        Pathing.UpdateTerrainResistanceMaps();
        // The mission is played from the moment its briefing closes until it is won or lost.
        EventManager.onDestroyLoadedLevelTextBox += OnBriefingClosed;
        Loaded = true;
    }

    private static void OnBriefingClosed()
    {
        EventManager.onDestroyLoadedLevelTextBox -= OnBriefingClosed;
        GamePlay.State = GameState.Playing;
    }

    /// <summary>
    /// Wakes the objects placed on the map.
    /// </summary>
    public void PreloadObjects()
    {
        if (ObjectPrefabs == null)
        {
            return;
        }
        for (int i = 0; i < ObjectPrefabs.Length; i++)
        {
            ObjectPool.Get(ObjectPrefabs[i]).WakeUp(ObjectPositions[i]);
        }
    }

    /// <summary>
    /// The unit prefab whose iMove has the type; null when the map has none.
    /// </summary>
    public GameObject GetUnitPrefab(XmlTagsUnitType type)
    {
        foreach (GameObject prefab in UnitPrefabs)
        {
            if (prefab.GetComponentInChildren<iMove>().XmlTagUnitType == type)
            {
                return prefab;
            }
        }
        return null;
    }

    /// <summary>
    /// Where the next unit appears: the Spawn cells in turn, or SpawnPosition without them.
    /// </summary>
    public Vector3 NextSpawnPosition()
    {
        if (_spawnTiles.Count == 0)
        {
            return SpawnPosition;
        }
        Tile tile = _spawnTiles[_nextSpawn % _spawnTiles.Count];
        _nextSpawn++;
        return tile.Center;
    }

    /// <summary>
    /// Puts the grid marker on every cell a turret can be built on while SelectionMode is on, and
    /// takes it off every other cell. Only cells with a landscape object can carry it.
    /// </summary>
    private static void ShowSelection()
    {
        for (int x = 0; x < Width; x++)
        {
            for (int z = 0; z < Length; z++)
            {
                Tile tile = Tiles[x, z];
                if (_selectionMode && tile.Buildable && tile.LandscapePrefab != null && Instance.GridCellPrefab != null)
                {
                    tile.SetGridCell(Instance.GridCellPrefab);
                }
                else
                {
                    tile.RemoveGridCell();
                }
            }
        }
    }
}
