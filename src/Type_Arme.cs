/// <summary>
/// Kind of a weapon; tooltips translate it by its name.
/// </summary>
public enum Type_Arme
{
    Epee,
    Hache,
    Lance,
    Arc,
}
