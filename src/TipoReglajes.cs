/// <summary>
/// Which set of gearbox limits the tuning screen uses.
/// </summary>
public enum TipoReglajes
{
    Formula_1,
    Rally
}
