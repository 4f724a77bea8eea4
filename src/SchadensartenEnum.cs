/// <summary>
/// The damage types that hits and resistances name.
/// </summary>
public enum SchadensartenEnum
{
    Blut,
    Gift,
    Feuer,
    Stich,
    Wucht,
    Hitze,
    Magic,
    Gleissend,
    Psychisch,
    Heiligen,
    Elektro,
    Frost,
    Säure,
    Hieb,
    Schall,
    Nektrotisch
}
