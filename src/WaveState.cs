/// <summary>
/// State of the next-wave countdown in MenuNextWave.
/// </summary>
public enum WaveState
{
    CountDownToNextWave,
    Start,
    InProgress,
    Finished,
}
