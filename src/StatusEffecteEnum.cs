/// <summary>
/// The status effects, one for each STE_ script and Blutung.
/// </summary>
public enum StatusEffecteEnum
{
    Blutung,
    Vergiftet,
    Brennt,
    Verlangsamt,
    Festgehalten,
    Betäubt,
    Verwirrung
}
