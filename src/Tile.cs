/*
 * Models one map grid cell: its terrain type and height, whether units can walk on it, the unit
 * occupying or reserving it, radar power, doodad, landscape object and combo tower counts. Setting
 * TerrType also sets Movable, and the Movable setter rebuilds the pathing maps, so every terrain
 * change triggers a pathing refresh. Unit and Reserved together decide MovableNow and Buildable.
 * Destructible chunks set Unit and temporarily turn Plato into Rock. AddSearchingTower and
 * RemoveSearchingTower keep three bucket counts that UpdateComboStatus turns into ComboStatus.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

public class Tile
{

    /// <summary>
    /// Raised with the new value only when HasRadarPower actually changes.
    /// </summary>
    public BoolEventHandler RadarPowerChange;

    private TilePriority _priority;
    private TilePriority _defaultPriority;
    /// <summary>
    /// Combo buckets keyed by spark, rlauncher and diz. Each key must exist before it is
    /// incremented or decremented, so the constructor adds all three.
    /// </summary>
    private Dictionary<XmlTagsUnitType, int> comboTowers = new Dictionary<XmlTagsUnitType, int>();

    /// <summary>
    /// Set to true by every AddDoodad call and never cleared in this class.
    /// </summary>
    public bool GotDoodadByDefault;

    private Cell cell;
    private Vector3 center;
    private Container unit;
    private TerrainType terrType;
    private GameObject tileObject;
    private Container doodadObject;
    private Doodad doodadComponent;
    private GameObject colliderHolder;

	/// <summary>
	/// Если юнит "подъезжает" в эту клетку, он ее резервирует
	/// </summary>
    private Container reserved;

    private static float PLATO_HEIGHT = 0.7f;
    private bool hasRadarPower;
	
	private Container _gridCell;

    private List<DestructablePartsHP> _destructableChunks = new List<DestructablePartsHP>();

    /// <summary>
    /// Вспомогательная переменная для предотвращения неправильной перезаписи типов тайлов (см. невозможность размещения на сёлах)
    /// </summary>
    private TerrainType _cachedTerrainType;
    /// <summary>
    /// Raw walkability of the terrain; MovableNow and Buildable add the occupancy checks on top of
    /// it.
    /// </summary>
    private bool availableForMovement = true;
    private TileComboStatus comboStatus;

    public Tile(int _x, int _z)
    {
        // The centre sits half a cell in from the cell's integer corner.
        cell = new Cell(_x, _z);
        center = new Vector3(cell.x + Const.HalfCell, 0, cell.z + Const.HalfCell);
        // Going through the setter gives the tile PLATO_HEIGHT, makes it non-movable and triggers
        // a pathing refresh for every tile constructed.
        TerrType = TerrainType.Rock;
        
        comboTowers.Add(XmlTagsUnitType.spark, 0);
        comboTowers.Add(XmlTagsUnitType.rlauncher, 0);
        comboTowers.Add(XmlTagsUnitType.diz, 0);
    }

    public static float HEIGHT_PLATO
    {
        get { return PLATO_HEIGHT; }
    }

    public TilePriority Priority
    {
        get { return _priority; }
        set
        {
            if (_priority != value)
                _priority = value;
        }
    }

    public TilePriority DefaultPriority
    {
        get { return _defaultPriority; }
        set
        {
            _defaultPriority = value;
            // Changing the default also overwrites the current priority.
            ResetPriority();
        }
    }

    public Doodad Doodad
    {
        get { return doodadComponent; }
    }

    /// <summary>
    /// Можно ли строить на тайле А. Пушка.
    /// </summary>
    public bool Buildable
    {
        get
        {
            // Requires exactly Plato; setting Buildable to true makes the tile Plato, to false Rock.
            return TerrType == TerrainType.Plato && hasRadarPower && reserved == null && unit == null;
        }
        set
        {
            TerrType = value ? TerrainType.Plato : TerrainType.Rock;
        }
    }

    /// <summary>
    /// True only if the terrain allows movement and no unit occupies or reserves the tile.
    /// </summary>
    public bool MovableNow
    {
        get
        {
            return availableForMovement && reserved == null && unit == null;
        }
    }

    public bool Movable
    {
        get
        {
            return availableForMovement;
        }
        // Every assignment rebuilds the terrain resistance maps and wave maps, even when the value
        // is unchanged, so bulk edits pay this cost once per tile.
        set
        {
            this.availableForMovement = value;
            Pathing.UpdateTerrainResistanceMaps();
            Pathing.refreshWaveMaps();
        }
    }

    public TerrainType TerrType
    {
        get { return terrType; }
        set
        {
            terrType = value;
            // Keeping the cache in step means that removing the last chunk restores this type.
            _cachedTerrainType = terrType;
            float newHeight = 0f;

			// Road, Water, Spawn, Plato and Bridge are walkable; Rock, both canyon types and any
			// other type block movement. Heights range from -2 for a canyon bottom to 0.7 for
			// Rock, Plato and unlisted types.
			switch (terrType)
			{
				case TerrainType.Road:
					newHeight = 0f;
					Movable = true;
					break;
				case TerrainType.Water:
                    newHeight = 0.4f;
					Movable = true;
					break;
				case TerrainType.Rock:
					newHeight = PLATO_HEIGHT;
					Movable = false;
					break;
				case TerrainType.Spawn:
					newHeight = -0.7f;
					Movable = true;
					break;
				case TerrainType.Plato:
				    newHeight = PLATO_HEIGHT;
					Movable = true;
					break;
                case TerrainType.CanyonShore:
                    newHeight = 0f;
                    Movable = false;
                    break;
                case TerrainType.CanyonBottom:
                    newHeight = -2f;
                    Movable = false;
                    break;
                case TerrainType.Bridge:
                    newHeight = 0.25f;
                    Movable = true;
                    break;
				default:
					newHeight = 0.7f;
					Movable = false;
					break;
			}
			
            // Only the centre height changes; the landscape object is not moved here.
            center.y = newHeight;
        }
    }
    
    public float Height {
    	get {
    		return center.y;
    	}
    	set {
    		center.y = value;
    	}
    }

    public Vector3 Center
    {
        get { return center; }
    }

    public Cell myCell
    {
        get { return cell; }
    }

    public Container Unit
    {
        get { return unit; }
        // Placing a unit consumes any reservation.
        set
        {
            unit = value;
            reserved = null;
        }
    }

    public Container Reserved
    {
        get { return reserved; }
        set
        {
            // A reservation is stored only while no unit is present. Otherwise the request is
            // dropped, logged in debug builds, and the existing reservation stays as it was, even
            // when null is passed.
            if (unit == null)
                reserved = value; // Если башни - nll
            else
            {
                if (UnityEngine.Debug.isDebugBuild && value != null && unit != null)
                    UnityEngine.Debug.LogError(value.Prefab.name + " tried to reserve cell at " + myCell.x + " " +
                                               myCell.z + " but it is allready occupied by " + unit.Prefab.name);
            }
        }
    }

    /// <summary>
    /// Добавить башню для комбо-анализа
    /// </summary>
    /// <param name="type">Тип башни</param>
    public void AddSearchingTower(XmlTagsUnitType type) {
        // Groups each tower type into a bucket: minigun and mortar count as spark, grad and topol
        // as rlauncher, dizplus and panic as diz. Other types change no count but still refresh
        // the status.
        switch (type) {
            case XmlTagsUnitType.spark:
            case XmlTagsUnitType.minigun:
            case XmlTagsUnitType.mortar:
                comboTowers[XmlTagsUnitType.spark]++;
                break;

            case XmlTagsUnitType.rlauncher:
            case XmlTagsUnitType.grad:
            case XmlTagsUnitType.topol:
                comboTowers[XmlTagsUnitType.rlauncher]++;
                break;

            case XmlTagsUnitType.diz:
            case XmlTagsUnitType.dizplus:
            case XmlTagsUnitType.panic:
                comboTowers[XmlTagsUnitType.diz]++;
                break;

            default:
                break;
        }

        UpdateComboStatus();
    }

    /// <summary>
    /// Удалить башню для комбо-анализа
    /// </summary>
    /// <param name="type">Тип башни</param>
    public void RemoveSearchingTower(XmlTagsUnitType type) {
        // Mirror of AddSearchingTower. A removal with no matching add pushes a bucket below zero,
        // which UpdateComboStatus treats the same as zero.
        switch (type) {
            case XmlTagsUnitType.spark:
            case XmlTagsUnitType.minigun:
            case XmlTagsUnitType.mortar:
                comboTowers[XmlTagsUnitType.spark]--;
                break;

            case XmlTagsUnitType.rlauncher:
            case XmlTagsUnitType.grad:
            case XmlTagsUnitType.topol:
                comboTowers[XmlTagsUnitType.rlauncher]--;
                break;

            case XmlTagsUnitType.diz:
            case XmlTagsUnitType.dizplus:
            case XmlTagsUnitType.panic:
                comboTowers[XmlTagsUnitType.diz]--;
                break;

            default:
                break;
        }

        UpdateComboStatus();
    }

    /// <summary>
    /// Обновить статус комбо
    /// </summary>
    public void UpdateComboStatus() {
        // Without the Combothree skill the status is None, whatever the counts are.
        if (GamePlay.SkillManager.GetSkillLevel(SkillTitle.Combothree) == 0) {
            comboStatus = TileComboStatus.None;
            return;
        }

        int typeCounter = 0;
        if (comboTowers[XmlTagsUnitType.spark] > 0) {
            typeCounter += 1;
        }
        if (comboTowers[XmlTagsUnitType.rlauncher] > 0) {
            typeCounter += 1;
        }
        if (comboTowers[XmlTagsUnitType.diz] > 0) {
            typeCounter += 1;
        }
        // The number of non-empty buckets is cast directly to the enum: spark 2, rlauncher 0 and
        // diz 1 give 2.
        comboStatus = (TileComboStatus)typeCounter;
    }

    /// <summary>
    /// Статус клетки для комбо
    /// </summary>
    public TileComboStatus ComboStatus {
        get { return comboStatus; }
    }

    public bool HasRadarPower
    {
        get { return hasRadarPower; }
        set
        {
            if (hasRadarPower != value) {
                hasRadarPower = value;
                if (RadarPowerChange != null)
                    RadarPowerChange(hasRadarPower);
            }
        }
    }

    public GameObject LandscapePrefab
    {
        get { return tileObject; }
        set
        {
            // The old collider is removed first, so the tile never holds two.
            if (colliderHolder != null) Object.Destroy(colliderHolder);
            if (value != null)
            {
                // Canyon bottoms are placed at their lowered centre height; every other terrain is
                // placed at ground level.
                if (TerrType == TerrainType.CanyonBottom)
                    tileObject = Object.Instantiate(value, center, Quaternion.identity) as GameObject;
                else
                    tileObject = Object.Instantiate(value, new Vector3(center.x, 0, center.z), Quaternion.identity) as GameObject;
                
                tileObject.transform.parent = Map.TransformLandscape;
                tileObject.transform.eulerAngles = new Vector3(0, 180, 0);
                
                // Если это не скрытая тайл (Обычный бегун)
                if(cell.x >= 0 && cell.z >=0)
                {
                	colliderHolder = new GameObject("ColliderHolder");
	                colliderHolder.transform.position = new Vector3(center.x, PLATO_HEIGHT, center.z);
	                // This assignment overrides the previous one: Filled tiles get the collider at
	                // height 0 and all others at plato height.
	                colliderHolder.transform.position = new Vector3(center.x, TerrType == TerrainType.Filled ? 0f : PLATO_HEIGHT, center.z);
	                colliderHolder.transform.parent = Map.TransformLandscape;
	                colliderHolder.layer = 11;
	                
	                colliderHolder.AddComponent<BoxCollider>();
	                (colliderHolder.GetComponent<Collider>() as BoxCollider).center = Vector3.zero;
	                (colliderHolder.GetComponent<Collider>() as BoxCollider).size = new Vector3(1f, 0, 1f);
	                colliderHolder.AddComponent<BuildCellCollider>();
                }
            }
            else
            {
                // Clearing the prefab destroys the object and reverts the terrain to Rock, which
                // also makes the tile non-movable.
                if (tileObject != null) Object.Destroy(tileObject);
                tileObject = null;
                TerrType = TerrainType.Rock;
            }
        }
    }
    
    public Transform TileObjectTransform
    {
    	get { return tileObject.transform; }
    }

    public Material ObjMaterial
    {
        set
        {
            if (tileObject != null)
                tileObject.GetComponentInChildren<Renderer>().material = value;
        }
    }

    public void ResetPriority()
    {
        Priority = _defaultPriority;
    }

    public void AddDoodad(Container doodad)
    {
        AddDoodad(doodad, Map.TransformDoodads, false);
    }

    public void AddDoodad(Container doodad, bool randomizePosition)
    {
        AddDoodad(doodad, Map.TransformDoodads, randomizePosition);
    }

    /// <summary>
    /// Places the doodad at the centre raised by 0.1. With randomizePosition set, it adds an offset
    /// of up to 0.4 on x and z and a random rotation about the vertical axis.
    /// </summary>
    public void AddDoodad(Container doodad, Transform parentTransform, bool randomizePosition)
    {
        GotDoodadByDefault = true;
        Vector3 pos = center;
        Vector3 rot = Vector3.zero;

        if (randomizePosition)
        {
            pos = center + new Vector3(Random.Range(-0.4f, 0.4f), 0f, Random.Range(-0.4f, 0.4f));
            rot = new Vector3(0f, Random.Range(0f, 359f), 0f);
        }

        doodadObject = doodad;
        doodadObject.myTransform.position = pos + new Vector3(0, 0.1f, 0);
        doodadObject.myTransform.eulerAngles = rot;
        doodadObject.myTransform.parent = parentTransform;

        doodadComponent = doodadObject.myGameObject.GetComponent<Doodad>();
    }

    public void RemoveDoodad()
    {
        if (doodadObject != null)
        {
            doodadObject.ReturnToPool();
            doodadObject = null;
        }
    }

    /// <summary>
    /// Collapses the doodad on this tiles.
    /// </summary>
    public void collapseDoodad()
    {
        if (doodadObject != null)
        {
            Doodad d = doodadObject.myGameObject.GetComponent<Doodad>();
            // The reference is dropped only when Collapse reports success; otherwise the doodad
            // stays attached.
            if (d.Collapse())
            {
                doodadObject = null;
            }
        }
    }

    public void disturbDoodad()
    {
        disturbDoodad(false);
    }

    /// <summary>
    /// Does nothing when there is no doodad; isInstant is passed through to Doodad.Disturb.
    /// </summary>
    public void disturbDoodad(bool isInstant)
    {
        if (doodadObject != null)
        {
            Doodad d = doodadObject.myGameObject.GetComponent<Doodad>();
            d.Disturb(isInstant);
        }
    }

    public Container GetDoodad()
    {
        return doodadObject;
    }

    public bool IsDoodadExists()
    {
        return !(doodadObject == null);
    }
    
    /// <summary>
    /// Creates the grid marker only once, 0.75 above the landscape object it is parented to, so
    /// LandscapePrefab must already be set.
    /// </summary>
    public void SetGridCell(GameObject gridCellPrefab)
    {
		if (_gridCell == null)
		{
			_gridCell = ObjectPool.Get(gridCellPrefab);
            _gridCell.WakeUp(tileObject.transform, new Vector3(0f, 0.75f, 0f));
		}
    }
    
    public void RemoveGridCell()
    {
		if (_gridCell != null)
		{
			_gridCell.ReturnToPool();
			_gridCell = null;
		}
    }

    /// <summary>
    /// Makes the chunk's container the occupant. The terrain in place before the first chunk is
    /// cached. Plato is downgraded to Rock by writing the field directly, so height and Movable
    /// stay as they were.
    /// </summary>
    public void AddDestructableChunk(DestructablePartsHP chunk)
    {
        Unit = chunk.ParentContainer;
        if (_destructableChunks.Count == 0)
        {
            _cachedTerrainType = terrType;
        }
        if (terrType == TerrainType.Plato)
        {
            terrType = TerrainType.Rock;
        }
        _destructableChunks.Add(chunk);
        Pathing.refreshWaveMaps();
    }

    public void RemoveDestructableChunk(DestructablePartsHP chunk)
    {
        if (_destructableChunks.Contains(chunk))
        {
            _destructableChunks.Remove(chunk);
        }
        // The first remaining chunk becomes the occupant. When none remain, the unit is cleared
        // and the cached terrain restored, so a Plato tile with two chunks stays Rock until both
        // are removed.
        DestructablePartsHP firstChunk = _destructableChunks.FirstOrDefault();
        if (firstChunk != null)
        {
            Unit = firstChunk.ParentContainer;
        }
        else
        {
            Unit = null;
            terrType = _cachedTerrainType;
        }
        Pathing.refreshWaveMaps();
    }
}
