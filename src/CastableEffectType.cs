/// <summary>
/// Kind of damage passed to HPController.receiveDamage.
/// </summary>
public enum CastableEffectType
{
    KineticDamage,
}
