/// <summary>
/// Holds one achievement's completion percentage and whether it is completed.
/// </summary>
public class AchievementInfo 
{
    public float Percentage;
    public bool Completed;
}
