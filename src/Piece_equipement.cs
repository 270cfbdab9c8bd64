/// <summary>
/// Where an armour piece is worn; one piece of each at a time.
/// </summary>
public enum Piece_equipement
{
    tete,
    buste,
    botte,
}
