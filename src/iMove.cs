/*
 * Base component for map units that move cell by cell. It holds terrain speeds, a timed slow
 * bonus, freeze, a tile reservation and a per-type pathing ID. On init it loads road, Plato and
 * water speeds from kit 1 of the unit's settings and finds or claims a slot in Pathing.unitNames.
 * Each wake resets rotation, tile, bonus, freeze and idle state. Update counts down a freeze and
 * resumes movement when it ends; otherwise it runs PostUpdate and refreshes DistanceToBase.
 * Subclasses extend it through PostInit, PostWakeUp, PostUpdate and PostHibernate.
 */
using UnityEngine;

public abstract class iMove : ContainerComponent
{
	public XmlTagsUnitType XmlTagUnitType;
    private UnitBehave behave;
	
	protected float idleCounter;
	protected Vector3 curMoveDirection;
	protected float curTimePerCell;

    protected float
        moveSpeedRoad = -1f,
        moveSpeedPlato = -1f,
        moveSpeedWater = -1f;

    protected float timePerCellBonus; //% for bonus
    protected float timePerCellBonusTimer;
	
	public bool isSlowed;

    public float DistanceToBase { get; private set; }

    public float freeze = 0f;

    public UnitBehave previousState;

    /// <summary>
    /// Remembers the current behaviour and idles for time seconds; the field is written directly,
    /// so dust emission isn't stopped here. When the countdown ends, Update sets Move regardless of
    /// previousState.
    /// </summary>
    public void Freeze(float time)
    {
        previousState = Behaviour;
        behave = UnitBehave.Idle;
        freeze = time;
    }

	// Unit's info at public scope
	public float IdleTime { get { return idleCounter; } }
    public float CurrentSpeed { get { return curTimePerCell; } }
    public Cell NextCell { get { return Pathing.getNextCell(parentContainer); } }
    public int UnitTypeID { get { return unitTypeID; } }
    public float CurrentWaveMapValue { get { return Pathing.getUnitWaveValueInCell(unitTypeID, currentTile.myCell); } }
	public UnitBehave Behaviour {get { return behave; } }

    public abstract void DebugInfo();

	/// <summary>
	/// Setting through this property starts dust particles on Move and stops them otherwise;
	/// writing the field directly skips that.
	/// </summary>
	protected UnitBehave Behave { get { return behave; } 
		set { behave = value; 
            if (behave == UnitBehave.Move)
            {
                if (DustStarter != null)
                {
                    DustStarter.StartEmit();
                }
            }
            else if (DustStarter != null)
            {
                DustStarter.StopEmit();
            }
		}
	}
	
	protected int unitTypeID = -1;
	
	protected Tile currentTile, nextTile;
    ParticleStarter DustStarter;
	
	public override void Init_DontCallMeManually()
	{
		// Kit 1 is loaded on init; SetTimePerCell can later switch to another kit.
		SetTimePerCell(1);
		unitTypeID = generateUnitID();

        DustStarter = parentContainer.myGameObject.GetComponentInChildren<ParticleStarter>();

        PostInit();
	}

    protected virtual void PostInit()
    { 

    }

    public override void WakeUp_DontCallMeManually()
	{
		myTransform.rotation = Quaternion.identity;
		currentTile = Map.Tiles[myTransform];
        nextTile = currentTile;
		resetTimePerCellBonus();
        idleCounter = 0;
        freeze = 0;
		// The field is written directly, so dust emitters aren't touched on wake.
		behave = UnitBehave.Idle;
		
        ////hotfix:
        AnimateStop();
        AnimateMove();

        PostWakeUp();
	}

    protected virtual void PostWakeUp()
    { 
    
    }

    public override void Hibernate_DontCallMeManually()
	{
		if (gameObject != null)
		{
            iTween.Stop(gameObject);
		}
		// Clearing the reservation also releases the tile's Reserved owner.
		ReservedTile = null;		
		
        PostHibernate();
    }

    protected virtual void PostHibernate()
    {
 
    }

    public void SetTimePerCell(int kit)
    {
        // These values are returned by GetTimePerCell as times per cell for this unit type and
        // kit.
        moveSpeedRoad = GameSettings.settings.parsed_unit_list[XmlTagUnitType].parsed_kit_list[kit].speed.road;
        moveSpeedPlato = GameSettings.settings.parsed_unit_list[XmlTagUnitType].parsed_kit_list[kit].speed.plato;
        moveSpeedWater = GameSettings.settings.parsed_unit_list[XmlTagUnitType].parsed_kit_list[kit].speed.water;
    }

    void Update()
    {
        if (freeze > 0)
        {
            // Freeze(2) at 60 fps counts down about 120 frames and then sets Move through the
            // setter, so dust restarts. PostUpdate and DistanceToBase are skipped while frozen.
            freeze -= Time.deltaTime;
            if (freeze <= 0)
            {
                Debug.Log(" _________________ PostUpdate");

                freeze = 0;
                Behave = (UnitBehave.Move);
            }
            return;
        }
        
        PostUpdate();

        // Straight-line distance to the rally point, not path length.
        DistanceToBase = Vector3.Distance(gameObject.transform.position, RallyPoint.RallyPointPosition);
    }

	protected virtual void PostUpdate()
	{
		updateTimePerCellBonus();
	}
	
	public virtual float GetFullTimePerCell(TerrainType type)
	{
		float baseTime = GetTimePerCell(type);
		// The bonus is a fraction added to the time: a base of 0.5 with a bonus of 0.3 gives 0.5 +
		// 0.15 = 0.65 seconds per cell, so a positive bonus slows the unit.
		return baseTime + baseTime * timePerCellBonus; 
	}
	
	public float GetTimePerCell(TerrainType terr)
	{
		switch (terr)
		{
		case TerrainType.Road: 
		case TerrainType.Spawn:
		case TerrainType.Shore:
		case TerrainType.Bridge: 
			return moveSpeedRoad;
			
		case TerrainType.Plato:
			return moveSpeedPlato;
			
		case TerrainType.Water:
			return moveSpeedWater;
			
		// Other terrain types give -1 instead of a time.
		default:
			return -1;
		}
	}
	
	/// <summary>
	/// The first loop reuses the slot already holding this object's name; the second claims the
	/// first slot equal to string.Empty and builds its wave map. If "Tank" already sits at index 2,
	/// every Tank gets 2 and shares that wave map.
	/// </summary>
	private int generateUnitID()
	{
		string unitName = this.gameObject.name;
		for(int i = 0; i < Pathing.unitNames.Length; i++)
		{
			if (Pathing.unitNames[i] == unitName)
			{
				return i;
			}
		}
		
		for(int i = 0; i < Pathing.unitNames.Length; i++)
		{
			if (Pathing.unitNames[i] == string.Empty)
			{
				Pathing.unitNames[i] = unitName;
                Pathing.initWaveMap(i, gameObject);
				return i;
			}
		}
		
		// With no free slot the ID is -1, and CurrentWaveMapValue passes that on to Pathing.
		Debug.Log("Failed to allocate waveMap for that unit type.");
		return -1;
	}
	
	protected bool facedNextCell 
	{
		get 
		{
			// Also stores the flat direction to the next tile's center in curMoveDirection. A
			// horizontal facing within 40° of it counts as faced.
			curMoveDirection = nextTile.Center - myTransform.position;
			curMoveDirection.y = 0;
			
			Vector3 flatForward = myTransform.forward;
			flatForward.y = 0;
			
			float angle = Vector3.Angle(flatForward, curMoveDirection);
			
			if (Mathf.Abs(angle) > 40)
				return false;
			
			return true;
		}
	}
	
	protected void AnimateStop()
	{
		if(parentContainer.animation != null)
			parentContainer.animation.PlayStop();
	}
	
	protected void AnimateMove()
	{
		if(parentContainer.animation != null)
			parentContainer.animation.PlayMove();
	}
	
    private Tile reservedTile;
	protected Tile ReservedTile 
	{
		get 
		{
			return reservedTile;
		}
		set
		{
			// Assigning a tile releases any previous one first, so a unit holds at most one
			// reservation; null releases without claiming.
			if (value == null)
			{
				if (reservedTile != null)
					reservedTile.Reserved = null;
				reservedTile = null;
			} 
			else 
			{
				if (reservedTile != null)
				{
					reservedTile.Reserved = null;
					reservedTile = value;
					reservedTile.Reserved = parentContainer;
				}
				else 
				{
					reservedTile = value;
					reservedTile.Reserved = parentContainer;
				}
			}	
		}
	}
	
	/// <summary>
	/// Ignored unless both bonus and duration are positive. A new bonus replaces the old one and
	/// restarts its timer rather than stacking. The final isVulnerable value is whatever resetSpeed
	/// leaves, which is false in this base class.
	/// </summary>
	public virtual void SetTimePerCellBonus(float bonus, float duration)
	{
		if (bonus > 0 && duration > 0)
		{
            parentContainer.HP.isVulnerable = true;
			timePerCellBonus = bonus;
			timePerCellBonusTimer = duration;
			resetSpeed();
		}
	}
	
	public virtual void resetTimePerCellBonus()
	{
        parentContainer.HP.isVulnerable = false;
		timePerCellBonus = 0;
		timePerCellBonusTimer = 0; 
		resetSpeed();
	}
	
	protected virtual void updateTimePerCellBonus()
	{
		// Counts down in scaled time, so double speed halves a bonus's real duration and a time
		// scale of zero holds it.
		if(timePerCellBonusTimer > 0)
		{
			timePerCellBonusTimer -= Time.deltaTime;
			
			if(timePerCellBonusTimer <= 0)
			{
				resetTimePerCellBonus();
			}
		}
	}
	
	protected virtual void resetSpeed()
	{
        // Runs whenever the bonus is set or reset; this base version only clears vulnerability.
        parentContainer.HP.isVulnerable = false;
	}
}
