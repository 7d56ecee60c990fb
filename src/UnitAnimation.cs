/// <summary>
/// Plays a unit's move and stop animations (Container.animation); nothing is drawn here, so it
/// only keeps which one plays.
/// </summary>
public class UnitAnimation : ContainerComponent
{
    public bool Moving { get; private set; }

    public void PlayMove()
    {
        Moving = true;
    }

    public void PlayStop()
    {
        Moving = false;
    }
}
