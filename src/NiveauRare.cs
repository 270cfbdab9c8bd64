/// <summary>
/// Rarity of an item; tooltips translate it by its name.
/// </summary>
public enum NiveauRare
{
    Commun,
    Rare,
    Epique,
    Legendaire,
}
