/// <summary>
/// State of the mission in progress; LastGameState is saved as its int value.
/// </summary>
public enum GameState
{
    Idle,
    Playing,
    Battle,
    Win,
    Loose,
}
