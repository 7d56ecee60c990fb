/// <summary>
/// Mission task as written in the settings file.
/// </summary>
public enum XmlMissionTarget
{
    survive,
    mine,
    destroy,
    build,
}
