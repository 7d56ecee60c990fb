/// <summary>
/// Prefab names compared with Container.Prefab.name.
/// </summary>
public enum PrefabNames
{
    Bridge,
}
