/// <summary>
/// Mission tasks under their older name; SurviveWaves is the task of killing every unit.
/// </summary>
public static class Task
{
    public const VictoryTrigger.VictoryTriggerTypes SurviveWaves = VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled;
}
