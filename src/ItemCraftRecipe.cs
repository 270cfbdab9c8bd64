/// <summary>
/// One ingredient of a recipe: the item's id in the database and how many are needed.
/// </summary>
[System.Serializable]
public class ItemCraftRecipe
{
    public int Id_object;
    public int quantitee;
}
