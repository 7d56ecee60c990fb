/*
 * Keeps two parallel sets of gameplay counters, one for the current mission and one across all
 * play, and updates both from game events. The constructor creates both StatisticsData sets and
 * fills them from persisted values. enable adds the handlers to EventManager and disable removes
 * the same handlers; C# multicast delegates keep duplicates, so two enable calls without a disable
 * make every event count twice. Each handler applies the same change to both sets. Per-type arrays
 * are indexed by the integer value of XmlTagsUnitType, and save and load use keys built from a
 * prefix, a field name and an index.
 */
using System;
using System.Globalization;

public class Statistics
{
	/// <summary>
	/// Totals across all play; they are always reloaded from the overallStatistics keys.
	/// </summary>
	public StatisticsData overallStatistics;
	/// <summary>
	/// Totals for the current mission; on a new game these keep the zeros from construction.
	/// </summary>
	public StatisticsData missionStatistics;
	
	public Statistics()
	{
		overallStatistics = new StatisticsData();
		missionStatistics = new StatisticsData();
		// Loading must run after both sets exist, because load writes into their arrays.
		load();
	}
    
    /// <summary>
    /// Resets both sets in memory only; the persisted values change only when the next save event
    /// fires.
    /// </summary>
    public void clear() {
        overallStatistics.clear();
        missionStatistics.clear();
    }
    
    public void enable() {
        EventManager.onUnitKill += unitKillHandler;
        EventManager.onUnitEnterBase += unitEnterBaseHandler;
        EventManager.onTowerCreate += towerCreateHandler;
        EventManager.onTowerSell += towerSellHandler;
        EventManager.onMoneyChange += moneyChangedHandler;
        EventManager.onTechChange += techChangedHandler;
        EventManager.onBeforeSave += beforeSaveEventHandler;
        EventManager.onGameTick += tickHandler;
    }
	
	public void disable() {
        EventManager.onUnitKill -= unitKillHandler;
        EventManager.onUnitEnterBase -= unitEnterBaseHandler;
        EventManager.onTowerCreate -= towerCreateHandler;
        EventManager.onTowerSell -= towerSellHandler;
        EventManager.onMoneyChange -= moneyChangedHandler;
        EventManager.onTechChange -= techChangedHandler;
        EventManager.onBeforeSave -= beforeSaveEventHandler;
        EventManager.onGameTick -= tickHandler;
    }
	
    private void tickHandler(float delta) {
    	missionStatistics.time += delta;
    	overallStatistics.time += delta;
    }
    
	/// <summary>
	/// Counts a kill under the unit type of sender.Shoot and raises the per-type best rank. The
	/// check is strict greater-than, so a rank 3 kill after a best of 3 leaves the record
	/// unchanged. Arrays start at zero, so ranks of zero or below are never recorded.
	/// </summary>
	private void unitKillHandler(Container sender) {
		missionStatistics.unitKillCounters[(int)sender.Shoot.UnitType]++;
		overallStatistics.unitKillCounters[(int)sender.Shoot.UnitType]++;
		if (sender.Shoot.Rank > missionStatistics.unitKillMaxRanks[(int)sender.Shoot.UnitType]) {
			missionStatistics.unitKillMaxRanks[(int)sender.Shoot.UnitType] = sender.Shoot.Rank;
		}
		if (sender.Shoot.Rank > overallStatistics.unitKillMaxRanks[(int)sender.Shoot.UnitType]) {
			overallStatistics.unitKillMaxRanks[(int)sender.Shoot.UnitType] = sender.Shoot.Rank;
		}
	}
	
	private void unitEnterBaseHandler(Container sender) {
		missionStatistics.unitEnterBaseCounters[(int)sender.Shoot.UnitType]++;
		overallStatistics.unitEnterBaseCounters[(int)sender.Shoot.UnitType]++;
	}
	
	private void towerCreateHandler(Container sender) {
		missionStatistics.towerCreateCounters[(int)sender.Shoot.UnitType]++;
		overallStatistics.towerCreateCounters[(int)sender.Shoot.UnitType]++;
	}
	
	private void towerSellHandler(Container sender) {
		missionStatistics.towerSellCounters[(int)sender.Shoot.UnitType]++;
		overallStatistics.towerSellCounters[(int)sender.Shoot.UnitType]++;
	}
	
	/// <summary>
	/// Positive changes add to the deposit totals and call the mission task indicator if it has
	/// subscribers. Zero and negative changes are added as they are, so withdraw totals are
	/// negative sums: spending 50 and then 20 gives moneyWithdraw of -70.
	/// </summary>
	private void moneyChangedHandler(float delta) {
		if (delta > 0) {
			missionStatistics.moneyDeposit += delta;
			overallStatistics.moneyDeposit += delta;
			if(EventManager.UpdateMissionTaskIndicator != null) {
				EventManager.UpdateMissionTaskIndicator();
			}
		} else {
			missionStatistics.moneyWithdraw += delta;
			overallStatistics.moneyWithdraw += delta;
		}
	}
	
	/// <summary>
	/// Uses the same split as money, without the indicator call, so spent tech also builds up as a
	/// negative total.
	/// </summary>
	private void techChangedHandler(float delta) {
		if (delta > 0) {
			missionStatistics.techDeposit += delta;
			overallStatistics.techDeposit += delta;
		} else {
			missionStatistics.techWithdraw += delta;
			overallStatistics.techWithdraw += delta;
		}
	}
	
	/// <summary>
	/// These prefixes keep mission keys and overall keys apart and must match the prefixes used in
	/// load.
	/// </summary>
	private void beforeSaveEventHandler() {
		missionStatistics.save("missionStatistics");
		overallStatistics.save("overallStatistics");
	}
	
	private void load() {
		if (!GamePlay.IsNewGame) {
			missionStatistics.load("missionStatistics");
		}
		overallStatistics.load("overallStatistics");
	}
}

/// <summary>
/// Holds one set of counters. Each per-type array has one slot per XmlTagsUnitType value and is
/// indexed by the enum's integer value, so those values must run from 0 to count minus 1.
/// </summary>
public class StatisticsData
{
	public int[] unitKillCounters;
	public int[] unitEnterBaseCounters;
	public int[] unitKillMaxRanks;
	public int[] towerCreateCounters;
	public int[] towerSellCounters;
	public float moneyWithdraw;
	public float moneyDeposit;
	public float techWithdraw;
	public float techDeposit;
	public float time;
	
	public StatisticsData()
	{
		clear();
	}
	
	/// <summary>
	/// Length of every per-type array, counted once from the number of XmlTagsUnitType values.
	/// </summary>
	private static int size = Enum.GetValues(typeof(XmlTagsUnitType)).Length;
	/// <summary>
	/// Allocates new arrays instead of zeroing the old ones, so any outside reference to an old
	/// array keeps its old values.
	/// </summary>
	public void clear() {
		unitKillCounters = new int[size];
		unitEnterBaseCounters = new int[size];
		unitKillMaxRanks = new int[size];
		towerCreateCounters = new int[size];
		towerSellCounters = new int[size];
		for (int i = 0; i < size; i++) {
			unitKillCounters[i] = 0;
			unitEnterBaseCounters[i] = 0;
			unitKillMaxRanks[i] = 0;
			towerCreateCounters[i] = 0;
			towerSellCounters[i] = 0;
		}
		moneyWithdraw = 0.0f;
		moneyDeposit = 0.0f;
		techWithdraw = 0.0f;
		techDeposit = 0.0f;
		time = 0.0f;
	}
	
	public int getTotalUnitKillCount() {
		int total = 0;
		for (int i = 0; i < size; i++) {
			total += unitKillCounters[i];
		}
		return total;
	}
	
	public int getTotalUnitEnterBaseCount() {
		int total = 0;
		for (int i = 0; i < size; i++) {
			total += unitEnterBaseCounters[i];
		}
		return total;
	}
	
	public int getTotalTowerCreateCount() {
		int total = 0;
		for (int i = 0; i < size; i++) {
			total += towerCreateCounters[i];
		}
		return total;
	}
	
	public int getTowerCreateCount(XmlTagsUnitType type) {
		return towerCreateCounters[(int)type];
	}
	
	/// <summary>
	/// Towers of a type still standing, found as created minus sold: 5 built and 2 sold gives 3.
	/// </summary>
	public int getTowerExistsCount(XmlTagsUnitType type) {
		return towerCreateCounters[(int)type] - towerSellCounters[(int)type];
	}
	
	/// <summary>
	/// Returns the type built most often. Strict greater-than keeps the lowest index on ties, so
	/// counts [0,4,4] give index 1. If nothing was built, max ends at 0 and unknown is returned.
	/// </summary>
	public XmlTagsUnitType getFavoriteTower() {
		int favType = -1;
		int max = -1;
		
		for (int j = 0; j < towerCreateCounters.Length; j++) {
			if (towerCreateCounters[j] > max) {
				favType = j;
				max = towerCreateCounters[j];
			}
		}
		if(max > 0) {
			return (XmlTagsUnitType)favType;
		} else {
			return XmlTagsUnitType.unknown;
		}
	}
	
	public int getUnitKillCount(XmlTagsUnitType type) {
		return unitKillCounters[(int)type];
	}
	
	/// <summary>
	/// Highest rank killed across all types, or 0 when no kill above rank 0 was recorded.
	/// </summary>
	public int getTotalUnitMaxRank() {
		int maxRank = 0;
		for (int i = 0; i < size; i++) {
			if (unitKillMaxRanks[i] > maxRank) {
				maxRank = unitKillMaxRanks[i];
			}
		}
		return maxRank;
	}
	
	public int getUnitMaxRank(XmlTagsUnitType type) {
		return unitKillMaxRanks[(int)type];
	}
	
	/// <summary>
	/// Each key is prefix, field name and index in invariant digits: prefix missionStatistics with
	/// index 2 gives missionStatisticsunitKillCounters2. Renaming a prefix or a field stops
	/// existing saves from loading into that field.
	/// </summary>
	public void save(string prefix) {
		for (int i = 0; i < size; i++) {
			Persist.SetValue<int>(prefix + "unitKillCounters" + i.ToString(CultureInfo.InvariantCulture), unitKillCounters[i]);
			Persist.SetValue<int>(prefix + "unitEnterBaseCounters" + i.ToString(CultureInfo.InvariantCulture), unitEnterBaseCounters[i]);
			Persist.SetValue<int>(prefix + "towerCreateCounters" + i.ToString(CultureInfo.InvariantCulture), towerCreateCounters[i]);
			Persist.SetValue<int>(prefix + "towerSellCounters" + i.ToString(CultureInfo.InvariantCulture), towerSellCounters[i]);
			Persist.SetValue<int>(prefix + "unitKillMaxRanks" + i.ToString(CultureInfo.InvariantCulture), unitKillMaxRanks[i]);
		}
		Persist.SetValue<float>(prefix + "moneyWithdraw", moneyWithdraw);
		Persist.SetValue<float>(prefix + "moneyDeposit", moneyDeposit);
		Persist.SetValue<float>(prefix + "techWithdraw", techWithdraw);
		Persist.SetValue<float>(prefix + "techDeposit", techDeposit);
		Persist.SetValue<float>(prefix + "time", time);
	}
	
	/// <summary>
	/// Reads the same keys that save writes and uses 0 for any missing key. It writes into the
	/// existing arrays, so they must already have length size.
	/// </summary>
	public void load(string prefix) {
		for (int i = 0; i < size; i++) {
			unitKillCounters[i] = Persist.GetValue<int>(prefix + "unitKillCounters" + i.ToString(CultureInfo.InvariantCulture), 0);
			unitEnterBaseCounters[i] = Persist.GetValue<int>(prefix + "unitEnterBaseCounters" + i.ToString(CultureInfo.InvariantCulture), 0);
			towerCreateCounters[i] = Persist.GetValue<int>(prefix + "towerCreateCounters" + i.ToString(CultureInfo.InvariantCulture), 0);
			towerSellCounters[i] = Persist.GetValue<int>(prefix + "towerSellCounters" + i.ToString(CultureInfo.InvariantCulture), 0);
			unitKillMaxRanks[i] = Persist.GetValue<int>(prefix + "unitKillMaxRanks" + i.ToString(CultureInfo.InvariantCulture), 0);
		}
		moneyWithdraw = Persist.GetValue<float>(prefix + "moneyWithdraw", 0);
		moneyDeposit = Persist.GetValue<float>(prefix + "moneyDeposit", 0);
		techWithdraw = Persist.GetValue<float>(prefix + "techWithdraw", 0);
		techDeposit = Persist.GetValue<float>(prefix + "techDeposit", 0);
		time = Persist.GetValue<float>(prefix + "time", 0);
	}
	
	/// <summary>
	/// Writes a short summary of this set to the Unity console with invariant number formatting.
	/// </summary>
	public void log() {
		UnityEngine.Debug.Log("totalUnitsKill = " + getTotalUnitKillCount());
		UnityEngine.Debug.Log("moneyWithdraw = " + moneyWithdraw.ToString(CultureInfo.InvariantCulture));
		UnityEngine.Debug.Log("moneyDeposit = " + moneyDeposit.ToString(CultureInfo.InvariantCulture));
		UnityEngine.Debug.Log("techWithdraw = " + techWithdraw.ToString(CultureInfo.InvariantCulture));
		UnityEngine.Debug.Log("techDeposit = " + techDeposit.ToString(CultureInfo.InvariantCulture));
	}
}
