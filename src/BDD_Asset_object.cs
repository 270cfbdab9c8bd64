/*
 * Holds two lists of item assets filled in the editor, all items and the craftable ones, and
 * exposes them by index or by looking up an item's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class BDD_Asset_object : MonoBehaviour
{
    [SerializeField]
    private List<ItemAsset> BDD = new List<ItemAsset>();
    [SerializeField]
    private List<ItemAsset> BDDCraftable = new List<ItemAsset>();

    // Start is called before the first frame update
    void Start()
    {

    }

    public int TailleBDDCraftable() { return BDDCraftable.Count; }
    public ItemAsset getItemCraftable(int pos) { return BDDCraftable[pos]; }
    /// <summary>
    /// Matches on the Unity object name rather than itemName. It returns the first match, so
    /// duplicate names resolve to the lowest index, and it returns -1 when nothing matches.
    /// </summary>
    public int getPosItemCraftable(ItemAsset item)
    {
        for (int i = 0; i < this.BDDCraftable.Count; i++)
        {
            if (BDDCraftable[i].name == item.name)
            {
                return i;
            }
        }
        return -1;
    }
    public int TailleBDD() { return BDD.Count; }
    /// <summary>
    /// An index outside 0 to TailleBDD() - 1 throws ArgumentOutOfRangeException, so callers must
    /// stay below the count.
    /// </summary>
    public ItemAsset getItem(int pos) { return BDD[pos]; }
    public int getPosItem(ItemAsset item)
    {
        for (int i = 0; i < this.BDD.Count; i++)
        {
            if (BDD[i].name == item.name)
            {
                return i;
            }
        }
        return -1;
    }
}
