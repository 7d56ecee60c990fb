/// <summary>
/// Index of an enemy unit type in MenuNextWave's icon and hint prefab arrays.
/// </summary>
public enum UnitIndex
{
    trike,
    buggy,
    ifv,
    transporter,
    tank,
    rocket,
    amphibian,
    digger,
}
