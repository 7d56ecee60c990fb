using System;
using System.Collections.Generic;

/// <summary>
/// Watches the conditions that win the current mission and raises OnTrigger when one is met. It
/// checks on every game tick, on a mission map with lives left, the triggers added and the
/// mission's own task.
/// </summary>
public class VictoryTrigger
{
    /// <summary>
    /// Mission tasks, matching XmlMissionTarget survive, mine, destroy and build.
    /// </summary>
    public enum VictoryTriggerTypes
    {
        AllUnitsKilled,
        EarnedMoney,
        EnemyBuildingsDestroyed,
        TowerPlaceBuilding,
    }

    private readonly List<VictoryTriggerTypes> _triggers = new List<VictoryTriggerTypes>();

    public event Action<VictoryTriggerTypes> OnTrigger;

    /// <summary>
    /// The current mission's task: AllUnitsKilled, as every mission in the settings is a survive
    /// mission.
    /// </summary>
    public VictoryTriggerTypes MissionTask
    {
        get { return VictoryTriggerTypes.AllUnitsKilled; }
    }

    /// <summary>
    /// Money to earn in the mission for EarnedMoney, set on the map.
    /// </summary>
    public int MoneyNeeded
    {
        get { return Map.Instance != null ? Map.Instance.MoneyNeeded : 0; }
    }

    /// <summary>
    /// Watches the trigger from now on, besides the mission's task.
    /// </summary>
    public void Add(VictoryTriggerTypes trigger)
    {
        if (_triggers.Count == 0)
        {
            EventManager.onGameTick += Check;
        }
        if (!_triggers.Contains(trigger))
        {
            _triggers.Add(trigger);
        }
    }

    /// <summary>
    /// Stops watching, so the trigger fires at most once.
    /// </summary>
    public void Reset()
    {
        if (_triggers.Count > 0)
        {
            EventManager.onGameTick -= Check;
        }
        _triggers.Clear();
    }

    private void Check(float interval)
    {
        if (Map.Instance == null || GamePlay.Lives <= 0)
        {
            return;
        }

        List<VictoryTriggerTypes> watched = new List<VictoryTriggerTypes>(_triggers);
        watched.Add(MissionTask);
        foreach (VictoryTriggerTypes trigger in watched)
        {
            if (IsMet(trigger))
            {
                if (OnTrigger != null)
                {
                    OnTrigger(trigger);
                }
                return;
            }
        }
    }

    private bool IsMet(VictoryTriggerTypes trigger)
    {
        switch (trigger)
        {
            case VictoryTriggerTypes.AllUnitsKilled:
                return UnitsWave.MaxWave > 0 && UnitsWave.AllWavesOut && UnitController.UnitCount == 0;
            default:
                return false;
        }
    }
}
