using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Path finding of enemy units: one wave map per unit type, holding for every cell the time the
/// unit needs from there to the rally cell (the base), spread from the rally cell over the cells
/// the unit can drive on. A unit steps to the neighbour cell with the lowest value.
/// </summary>
public static class Pathing
{
    private const int MaxUnitTypes = 16;

    /// <summary>
    /// Steps to the four neighbours of a cell.
    /// </summary>
    private static readonly int[] StepX = { 1, -1, 0, 0 };
    private static readonly int[] StepZ = { 0, 0, 1, -1 };

    /// <summary>
    /// Seconds per cell of each unit type on each cell; 0 where the type cannot drive.
    /// </summary>
    private static float[][,] _resistance;
    private static float[][,] _waveMaps;
    private static iMove[] _units;
    private static bool _resistanceDirty;
    private static bool _wavesDirty;

    static Pathing()
    {
        unitNames = new string[MaxUnitTypes];
        for (int i = 0; i < MaxUnitTypes; i++)
        {
            unitNames[i] = string.Empty;
        }
        _resistance = new float[MaxUnitTypes][,];
        _waveMaps = new float[MaxUnitTypes][,];
        _units = new iMove[MaxUnitTypes];
    }

    /// <summary>
    /// Unit type names (the unit objects' names), one slot per wave map; an empty slot is free. A
    /// type keeps its slot from map to map.
    /// </summary>
    public static string[] unitNames { get; private set; }

    /// <summary>
    /// Gives slot index to the type of unit; its speeds decide where and how fast it drives.
    /// </summary>
    public static void initWaveMap(int index, GameObject unit)
    {
        _units[index] = unit.GetComponent<iMove>();
        _resistanceDirty = true;
        _wavesDirty = true;
    }

    /// <summary>
    /// Marks the wave maps for rebuilding; they are rebuilt when next read.
    /// </summary>
    public static void refreshWaveMaps()
    {
        _wavesDirty = true;
    }

    /// <summary>
    /// Marks the terrain resistances for rebuilding, as a tile's terrain changed.
    /// </summary>
    public static void UpdateTerrainResistanceMaps()
    {
        _resistanceDirty = true;
        _wavesDirty = true;
    }

    /// <summary>
    /// The neighbour cell of the unit's cell with the lowest wave value, if it is lower than the
    /// unit's own; null at the rally cell or where no path leads to it.
    /// </summary>
    public static Cell getNextCell(Container unit)
    {
        int id = unit.Move.UnitTypeID;
        if (_units[id] == null)
        {
            // The unit the slot was made with is gone with its scene; this one gives the speeds.
            initWaveMap(id, unit.myGameObject);
        }
        Cell cell = Map.Tiles[unit.myTransform].myCell;
        float best = getUnitWaveValueInCell(id, cell);
        Cell next = null;

        for (int i = 0; i < 4; i++)
        {
            Cell neighbour = new Cell(cell.x + StepX[i], cell.z + StepZ[i]);
            float value = getUnitWaveValueInCell(id, neighbour);
            if (value < best)
            {
                best = value;
                next = neighbour;
            }
        }
        return next;
    }

    /// <summary>
    /// Seconds from the cell to the rally cell for the unit type; float.MaxValue off the map, for
    /// an unknown type or where no path leads.
    /// </summary>
    public static float getUnitWaveValueInCell(int unitTypeId, Cell cell)
    {
        if (unitTypeId < 0 || _units[unitTypeId] == null || !Map.Tiles.Contains(cell.x, cell.z))
        {
            return float.MaxValue;
        }
        Rebuild();
        return _waveMaps[unitTypeId][cell.x, cell.z];
    }

    private static void Rebuild()
    {
        if (_resistanceDirty)
        {
            _resistanceDirty = false;
            for (int i = 0; i < MaxUnitTypes; i++)
            {
                if (_units[i] != null)
                {
                    _resistance[i] = BuildResistance(_units[i]);
                }
            }
        }
        if (_wavesDirty)
        {
            _wavesDirty = false;
            for (int i = 0; i < MaxUnitTypes; i++)
            {
                if (_units[i] != null)
                {
                    _waveMaps[i] = BuildWaveMap(_resistance[i]);
                }
            }
        }
    }

    private static float[,] BuildResistance(iMove unit)
    {
        float[,] resistance = new float[Map.Width, Map.Length];
        for (int x = 0; x < Map.Width; x++)
        {
            for (int z = 0; z < Map.Length; z++)
            {
                Tile tile = Map.Tiles[x, z];
                float time = tile.Movable ? unit.GetTimePerCell(tile.TerrType) : 0f;
                resistance[x, z] = time > 0f ? time : 0f;
            }
        }
        return resistance;
    }

    /// <summary>
    /// Spreads from the rally cell: a cell's value is its own drive time plus the lowest value of
    /// a neighbour. Cells held by something other than an enemy unit (a tower, a destructible
    /// chunk) are closed.
    /// </summary>
    private static float[,] BuildWaveMap(float[,] resistance)
    {
        float[,] wave = new float[Map.Width, Map.Length];
        for (int x = 0; x < Map.Width; x++)
        {
            for (int z = 0; z < Map.Length; z++)
            {
                wave[x, z] = float.MaxValue;
            }
        }

        Cell rally = Map.RallyCell;
        if (!Map.Tiles.Contains(rally.x, rally.z))
        {
            return wave;
        }

        Queue<Cell> open = new Queue<Cell>();
        wave[rally.x, rally.z] = 0f;
        open.Enqueue(rally);
        while (open.Count > 0)
        {
            Cell cell = open.Dequeue();
            for (int i = 0; i < 4; i++)
            {
                int x = cell.x + StepX[i];
                int z = cell.z + StepZ[i];
                if (!Map.Tiles.Contains(x, z) || resistance[x, z] <= 0f)
                {
                    continue;
                }
                Container holder = Map.Tiles[x, z].Unit;
                if (holder != null && holder.Unit == null)
                {
                    continue;
                }
                float value = wave[cell.x, cell.z] + resistance[x, z];
                if (value < wave[x, z])
                {
                    wave[x, z] = value;
                    open.Enqueue(new Cell(x, z));
                }
            }
        }
        return wave;
    }
}
