/*
 * Lays out a mission statistics panel from pooled prefabs on each wake-up. It builds the caption
 * and background, key/value rows for units killed, units missed and money earned, three star
 * icons, and a favourite tower row only when a tower is known. Row n sits at the key or value
 * position plus n times rowOffset. Hibernation returns the pieces to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class StatisticsBlock : ContainerComponent
{
    public GameObject backgroundPrefab;
	public GameObject captionPrefab;
	/// <summary>
	/// keyPrefab and valuePrefab must both be set for any rows or stars to appear.
	/// </summary>
	public GameObject keyPrefab;
	public GameObject valuePrefab;
	/// <summary>
	/// Earned stars use starsIconPrefab, which must carry an ImageObject for spacing;
	/// starsFadedIconPrefab fills the remaining slots of the three.
	/// </summary>
	public GameObject starsIconPrefab;
	public GameObject starsFadedIconPrefab;
	
	private Container background;
	private Container caption;
	
	// first row
	private Container unitsKilledKey;
	private Container unitsKilledValue;
	
	//second row
	private Container unitsMissedKey;
	private Container unitsMissedValue;
	
	//third row
	private Container moneyEarnedKey;
	private Container moneyEarnedValue;
	
	//fourth row
	private Container favoriteTowerKey;
	private Container favoriteTowerValue;
	
	//fifth row
	private Container[] starIcons;
	
	public Vector2 backgroundPosition = Vector2.zero;
	public Vector2 captionPosition = Vector2.zero;
	public Vector2 keyPosition = Vector2.zero;
	public Vector2 valuePosition = Vector2.zero;
	/// <summary>
	/// Step between rows: with keyPosition (0,0) and rowOffset (0,-40), the money row (n = 2) sits
	/// at (0,-80).
	/// </summary>
	public Vector2 rowOffset = Vector2.zero;
	/// <summary>
	/// Centre of the star row: the middle star sits here and the others are one icon width plus
	/// margin to either side.
	/// </summary>
	public Vector2 StarsInitialPosition = Vector2.zero;
	
	public override void Init_DontCallMeManually()
	{

	}

    public override void WakeUp_DontCallMeManually()
    {
		show();
	}
	
	public override void Hibernate_DontCallMeManually()
	{
		hide();
	}
	
	private void show()
	{
		if (captionPrefab != null)
		{
			caption = ObjectPool.Get(captionPrefab);
			caption.WakeUp(myTransform, new Vector3(captionPosition.x, captionPosition.y, 0));
		}
		
		if (backgroundPrefab != null)
		{
			background = ObjectPool.Get(backgroundPrefab);
			background.WakeUp(myTransform, new Vector3(backgroundPosition.x, backgroundPosition.y, 0));
		}
		
		// Rows and stars are built only when both text prefabs exist; the caption and background
		// do not depend on them.
		if (keyPrefab != null && valuePrefab != null)
		{
	        unitsKilledKey = ObjectPool.Get(keyPrefab);
			unitsKilledKey.WakeUp(myTransform, new Vector3(keyPosition.x, keyPosition.y, 0));
			if (unitsKilledKey.TextBox != null)
			{
				// Key labels come from StringID rather than Text; every key follows this order of
				// clearing the text, setting the ID and updating.
				unitsKilledKey.TextBox.Text = string.Empty;
				unitsKilledKey.TextBox.StringID = (int)StringTable.eStringID.STATISTICS_SCREEN_UNITS_KILLED;
				unitsKilledKey.TextBox.UpdateText();
			}
			
			unitsKilledValue = ObjectPool.Get(valuePrefab);
			unitsKilledValue.WakeUp(myTransform, new Vector3(valuePosition.x, valuePosition.y, 0));
			if (unitsKilledValue.TextBox != null)
			{
				// Invariant-culture formatting keeps the digits independent of the device locale.
				unitsKilledValue.TextBox.Text = GamePlay.GameStatistics.missionStatistics.getTotalUnitKillCount().ToString(CultureInfo.InvariantCulture);
				// Value boxes set StringID to -1 alongside literal text, unlike key boxes, which
				// set a string-table ID.
				unitsKilledValue.TextBox.StringID = -1;
				unitsKilledValue.TextBox.UpdateText();
			}
			
			//second row
			unitsMissedKey = ObjectPool.Get(keyPrefab);
			unitsMissedKey.WakeUp(myTransform, new Vector3(keyPosition.x + rowOffset.x, keyPosition.y + rowOffset.y, 0));
			if (unitsMissedKey.TextBox != null)
			{
				unitsMissedKey.TextBox.Text = string.Empty;
				unitsMissedKey.TextBox.StringID = (int)StringTable.eStringID.STATISTICS_SCREEN_UNITS_MISSED;
				unitsMissedKey.TextBox.UpdateText();
			}
			
			unitsMissedValue = ObjectPool.Get(valuePrefab);
			unitsMissedValue.WakeUp(myTransform, new Vector3(valuePosition.x + rowOffset.x, valuePosition.y + rowOffset.y, 0));
			if (unitsMissedValue.TextBox != null)
			{
				unitsMissedValue.TextBox.Text = GamePlay.GameStatistics.missionStatistics.getTotalUnitEnterBaseCount().ToString(CultureInfo.InvariantCulture);
				unitsMissedValue.TextBox.StringID = -1;
				unitsMissedValue.TextBox.UpdateText();
			}
			
			//third row
			moneyEarnedKey = ObjectPool.Get(keyPrefab);
			moneyEarnedKey.WakeUp(myTransform, new Vector3(keyPosition.x + rowOffset.x*2, keyPosition.y + rowOffset.y*2, 0));
			if (moneyEarnedKey.TextBox != null)
			{
				moneyEarnedKey.TextBox.Text = string.Empty;
				moneyEarnedKey.TextBox.StringID = (int)StringTable.eStringID.STATISTICS_SCREEN_MONEY_EARNED;
				moneyEarnedKey.TextBox.UpdateText();
			}
			
			moneyEarnedValue = ObjectPool.Get(valuePrefab);
			moneyEarnedValue.WakeUp(myTransform, new Vector3(valuePosition.x + rowOffset.x*2, valuePosition.y + rowOffset.y*2, 0));
			if (moneyEarnedValue.TextBox != null)
			{
				// If moneyDeposit holds a fraction, the int cast truncates it toward zero, e.g.
				// 152.9 shows as 152.
				moneyEarnedValue.TextBox.Text = ((int)GamePlay.GameStatistics.missionStatistics.moneyDeposit).ToString(CultureInfo.InvariantCulture);;
				moneyEarnedValue.TextBox.StringID = -1;
				moneyEarnedValue.TextBox.UpdateText();
			}
			
			//fifth row
			int starsCount = GamePlay.CalculateStars();
			starIcons = new Container[3];
			
			List<Vector3> iconsPositions = CalculateIconsPositions(StarsInitialPosition, 6f);
			
			for (int i=0; i<3; i++)
			{
				// Slot i is full when starsCount > i, so 2 stars fill slots 0 and 1 and leave slot
				// 2 faded; counts above 3 still show three icons.
				if (starsCount>i)
				{
					starIcons[i] = ObjectPool.Get(starsIconPrefab);
					starIcons[i].WakeUp(myTransform, iconsPositions[i]);
				}
				else
				{
					starIcons[i] = ObjectPool.Get(starsFadedIconPrefab);
					starIcons[i].WakeUp(myTransform, iconsPositions[i]);
				}
			}
			
			//fourth row
			XmlTagsUnitType favoriteTower = GamePlay.GameStatistics.missionStatistics.getFavoriteTower();
			// With no favourite tower, both favourite fields stay null and that row's space stays
			// empty.
			if (favoriteTower != XmlTagsUnitType.unknown)
			{
				favoriteTowerKey = ObjectPool.Get(keyPrefab);
				favoriteTowerKey.WakeUp(myTransform, new Vector3(keyPosition.x + rowOffset.x*3, keyPosition.y + rowOffset.y*3, 0));
				if (favoriteTowerKey.TextBox != null)
				{
					favoriteTowerKey.TextBox.Text = string.Empty;
					favoriteTowerKey.TextBox.StringID = (int)StringTable.eStringID.STATISTICS_SCREEN_FAVORITE_TOWER;                
					favoriteTowerKey.TextBox.UpdateText();
				}
				
				favoriteTowerValue = ObjectPool.Get(valuePrefab);
				favoriteTowerValue.WakeUp(myTransform, new Vector3(valuePosition.x + rowOffset.x*3, valuePosition.y + rowOffset.y*3, 0));
				if (favoriteTowerValue.TextBox != null)
				{
                    favoriteTowerValue.TextBox.Text = string.Empty;               
                    // The value label is the building's title string ID, looked up by tower type
                    // in the parsed building list.
                    favoriteTowerValue.TextBox.StringID = GameSettings.settings.parsed_building_list[favoriteTower].title_string_id;
					favoriteTowerValue.TextBox.UpdateText();
				}
			}
		}
	}
	
	private void hide()
	{
		caption.ReturnToPool();
		
		if (background != null)
		{
			background.ReturnToPool();
			background = null;
		}
		
		unitsKilledKey.ReturnToPool();
		unitsKilledValue.ReturnToPool();
	
		unitsMissedKey.ReturnToPool();
		unitsMissedValue.ReturnToPool();
	
		moneyEarnedKey.ReturnToPool();
		moneyEarnedValue.ReturnToPool();
	
		// The favourite row exists only when a tower was known, so its containers are returned
		// only if set and are then cleared for the next wake-up.
		if (favoriteTowerKey != null)
		{
			favoriteTowerKey.ReturnToPool();
			favoriteTowerKey = null;
		}
	
		if (favoriteTowerValue != null)
		{
			favoriteTowerValue.ReturnToPool();			
			favoriteTowerValue = null;
		}
		
		if (starIcons != null)
		{
			foreach(Container icon in starIcons)
			{
				icon.ReturnToPool();
			}
		}
	}
	
	/// <summary>
	/// Returns left, middle and right positions centred on initialPosition, spaced by the star
	/// icon's UV width plus iconMargin; x 100, width 40 and margin 6 give 54, 100 and 146 at the
	/// same y.
	/// </summary>
	private List<Vector3> CalculateIconsPositions(Vector3 initialPosition, float iconMargin)
	{
		List<Vector3> result = new List<Vector3>();
		
		// Width comes from the full-star prefab only, so faded icons are spaced with that same
		// width.
		float width = starsIconPrefab.GetComponent<ImageObject>().UvCoordinates.width;
		float posY = initialPosition.y;
		float curX = initialPosition.x;
		
		result.Add(new Vector3(curX - width - iconMargin, posY, 0));
		result.Add(new Vector3(curX, posY, 0));
		result.Add(new Vector3(curX + width + iconMargin, posY, 0));
		
		return result;
	}
}
