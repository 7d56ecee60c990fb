/// <summary>
/// Graphics setting stored under SavedParam.IsLightVersion: 0 is Simple (light), 1 is Elegant.
/// </summary>
public enum GraphicQualityOption
{
    Simple = 0,
    Elegant = 1,
}
