/// <summary>
/// Scores of the current mission, by category and in total, counted from the mission's events
/// between enable and disable: each killed unit and each rank it had, and the money and tech
/// gained once the level is loaded (the starting or restored balances before that do not count).
/// </summary>
public class Scores
{
    private const float UnitKillScore = 10f;
    private const float UnitRankScore = 50f;
    private const float TechScore = 10f;

    private float _unitScores;
    private float _rankScores;
    private float _moneyScores;
    private float _techScores;

    public void enable()
    {
        EventManager.onUnitKill += UnitKilled;
        EventManager.onMoneyChange += MoneyChanged;
        EventManager.onTechChange += TechChanged;
    }

    public void disable()
    {
        EventManager.onUnitKill -= UnitKilled;
        EventManager.onMoneyChange -= MoneyChanged;
        EventManager.onTechChange -= TechChanged;
    }

    public float getUnitScores()
    {
        return _unitScores;
    }

    public float getMoneyScores()
    {
        return _moneyScores;
    }

    public float getTechScores()
    {
        return _techScores;
    }

    public float getRankScores()
    {
        return _rankScores;
    }

    public float getTotalScores()
    {
        return _unitScores + _moneyScores + _techScores + _rankScores;
    }

    private void UnitKilled(Container unit)
    {
        _unitScores += UnitKillScore;
        _rankScores += UnitRankScore * unit.Shoot.Rank;
    }

    private void MoneyChanged(float delta)
    {
        if (delta > 0 && LevelInfoMenu.IsLevelLoaded)
        {
            _moneyScores += delta;
        }
    }

    private void TechChanged(float delta)
    {
        if (delta > 0 && LevelInfoMenu.IsLevelLoaded)
        {
            _techScores += delta * TechScore;
        }
    }
}
