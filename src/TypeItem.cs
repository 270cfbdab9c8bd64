/// <summary>
/// Kind of an item in the inventory. Construction and Munitions stack; equipping looks at the others.
/// </summary>
public enum TypeItem
{
    Arme,
    Distance,
    Munitions,
    Piece_equipement,
    Construction,
}
