/// <summary>
/// Language of the string tables; its name picks the resource GameText-{name}.
/// </summary>
public enum Lang
{
    En,
    Ru,
    Unassigned,
}
