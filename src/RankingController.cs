/// <summary>
/// Experience and promotion state of a tower (ShootController.Ranking): its kit, experience and
/// whether it can be promoted. A tower starts at its building's minKit; every kit needs its own
/// experience (XmlBuildingKit.experience) before the tower can move on to the next kit.
/// </summary>
public class RankingController
{
    private XmlBuilding _building;
    private System.Action _onPromote;

    /// <summary>
    /// onPromote runs after every successful promotion, so the owner can apply the new kit.
    /// </summary>
    public RankingController(XmlBuilding building, System.Action onPromote)
    {
        _building = building;
        _onPromote = onPromote;
        SetKit(building.minKit);
    }

    public int CurrentKit { get; private set; }

    /// <summary>
    /// Experience gathered in the current kit; a promotion starts it again from 0.
    /// </summary>
    public float Experience { get; private set; }

    public float nextExperienceLimit { get; private set; }

    public void AddExperience(float amount)
    {
        Experience += amount;
    }

    /// <summary>
    /// True when a further kit exists and the current kit's experience is reached.
    /// </summary>
    public bool canPromote()
    {
        return CurrentKit + 1 < _building.kit_list.Count && Experience >= nextExperienceLimit;
    }

    public bool Promote()
    {
        if (!canPromote())
        {
            return false;
        }

        SetKit(CurrentKit + 1);
        if (_onPromote != null)
        {
            _onPromote();
        }
        return true;
    }

    private void SetKit(int kit)
    {
        CurrentKit = kit;
        Experience = 0f;
        nextExperienceLimit = _building.kit_list[kit].experience;
    }
}
