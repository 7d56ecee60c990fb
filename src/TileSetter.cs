/*
 * A pooled component that, while awake, overrides the terrain, walkability and optionally the
 * occupant of the tile under its transform. On hibernate it restores the saved terrain and
 * landscape. WakeUp takes a snapshot before changing anything, so wake-up and hibernate must come
 * in pairs.
 */
using UnityEngine;

public class TileSetter : ContainerComponent
{
	public TerrainType NewTerrainType = TerrainType.Rock;

	public bool DestroyTerrainTile = true;

	public bool Movable = false;
	public bool AssignMyContainerHere = false;
	private TerrainType terrOnStart;
	private GameObject meshOnStart;
	
    public override void Init_DontCallMeManually()
    {
    }
	
    public override void WakeUp_DontCallMeManually()
	{
		// The snapshot is taken before any change, because clearing LandscapePrefab would itself
		// reset the terrain to Rock.
		terrOnStart = Map.Tiles[transform].TerrType;
		meshOnStart = Map.Tiles[transform].LandscapePrefab;
		if (DestroyTerrainTile)
		    Map.Tiles[transform].LandscapePrefab = null;
		Map.Tiles[transform].TerrType = NewTerrainType;
		if (AssignMyContainerHere) Map.Tiles[transform].Unit = parentContainer;
		// Set after TerrType, so this field overrides the walkability the terrain setter chose.
		Map.Tiles[transform].Movable = Movable;
        if (parentContainer.Prefab.name == PrefabNames.Bridge.ToString()) {
            // Подписка на мост, который будет инициировать уничтожение
            parentContainer.myGameObject.GetComponentInChildren<Bridge>().BridgeDestroyed += DestroyUnit;
        }
	}

    /// <summary>
    /// Returns the unit on this tile to the pool, unless that unit is the bridge itself.
    /// </summary>
    void DestroyUnit()
    {
        // Уничтожение приватного юнита (канистра или канатка)
        if (Map.Tiles[transform].Unit != null && Map.Tiles[transform].Unit.Prefab.name != PrefabNames.Bridge.ToString())
        {
            Map.Tiles[transform].Unit.ReturnToPool();
        }
    }
    
    public override void Hibernate_DontCallMeManually()
    {
    	// The landscape is restored while the tile still has the wake-up terrain, which the setter
    	// reads for placement. Restoring TerrType afterwards also resets Movable to match the
    	// terrain.
    	if (DestroyTerrainTile)
			Map.Tiles[transform].LandscapePrefab = meshOnStart;
		Map.Tiles[transform].TerrType = terrOnStart;
		if (AssignMyContainerHere) Map.Tiles[transform].Unit = null;
		Map.RefreshSelectionMode();
    }
	
	private void OnDrawGizmosSelected() {
		Gizmos.color = Color.red;
		Gizmos.DrawCube(transform.position, new Vector3(1, 0, 1));
	}
}
