/// <summary>
/// Tower and unit types as tagged in the settings file; the int value indexes per-type arrays
/// (towers first, then units) and unknown is last.
/// </summary>
public enum XmlTagsUnitType
{
    minigun,
    rlauncher,
    diz,
    dizplus,
    radar,
    mortar,
    grad,
    spark,
    topol,
    amplifier,
    coordinator,
    panic,
    trike,
    buggy,
    ifv,
    transporter,
    tank,
    rocket,
    amphibian,
    digger,
    unknown,
}
