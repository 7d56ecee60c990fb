using UnityEngine;

/// <summary>
/// Movement of an enemy unit (the iMove on a unit prefab): drives cell by cell along its wave map
/// (Pathing) to the base at the speed of the terrain under it, reserving the next cell, waiting
/// while that cell is taken and holding the cell it reached (Tile.Unit). A unit with no path over
/// the tiles, as on a map without tiles, drives straight to the rally point. At the base it enters
/// it (UnitController.EnterBase).
/// </summary>
public class UnitMove : iMove
{
    private Tile _heldTile;

    public override void DebugInfo()
    {
        Debug.Log(string.Format("{0}: cell {1},{2}, {3}, wave value {4}, idle {5}", name, currentTile.myCell.x, currentTile.myCell.z, Behaviour, CurrentWaveMapValue, IdleTime));
    }

    protected override void PostUpdate()
    {
        base.PostUpdate();

        if (nextTile != currentTile)
        {
            if (DriveTo(nextTile.Center))
            {
                ReservedTile = null;
                Hold(nextTile);
                currentTile = nextTile;
            }
            return;
        }

        currentTile = Map.Tiles[myTransform];
        nextTile = currentTile;
        Cell cell = NextCell;
        if (cell != null)
        {
            Tile tile = Map.Tiles[cell.x, cell.z];
            if (tile.MovableNow)
            {
                nextTile = tile;
                ReservedTile = tile;
                SetBehaviour(UnitBehave.Move);
            }
            else
            {
                idleCounter += Time.deltaTime;
                SetBehaviour(UnitBehave.Idle);
            }
            return;
        }

        if ((currentTile.myCell.x == Map.RallyCell.x && currentTile.myCell.z == Map.RallyCell.z) || DriveTo(RallyPoint.RallyPointPosition))
        {
            parentContainer.Unit.EnterBase();
        }
    }

    protected override void PostHibernate()
    {
        Hold(null);
    }

    /// <summary>
    /// Holds tile as the unit's cell, letting go of the one held before.
    /// </summary>
    private void Hold(Tile tile)
    {
        if (_heldTile != null && _heldTile.Unit == parentContainer)
        {
            _heldTile.Unit = null;
        }
        _heldTile = tile;
        if (tile != null)
        {
            tile.Unit = parentContainer;
        }
    }

    /// <summary>
    /// Moves one frame's way toward target; true once there.
    /// </summary>
    private bool DriveTo(Vector3 target)
    {
        SetBehaviour(UnitBehave.Move);
        curTimePerCell = GetFullTimePerCell(Map.Tiles[myTransform].TerrType);
        if (curTimePerCell <= 0f)
        {
            // Cells the unit cannot drive on (off the map, the base) are crossed at road speed.
            curTimePerCell = GetFullTimePerCell(TerrainType.Road);
        }

        curMoveDirection = target - myTransform.position;
        curMoveDirection.y = 0f;
        if (curMoveDirection != Vector3.zero)
        {
            myTransform.forward = curMoveDirection;
        }
        myTransform.position = Vector3.MoveTowards(myTransform.position, target, Time.deltaTime / curTimePerCell);
        return myTransform.position == target;
    }

    private void SetBehaviour(UnitBehave behaviour)
    {
        if (Behaviour == behaviour)
        {
            return;
        }
        Behave = behaviour;
        if (behaviour == UnitBehave.Move)
        {
            AnimateMove();
        }
        else
        {
            AnimateStop();
        }
    }
}
