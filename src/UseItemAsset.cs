/*
 * ItemAsset subtype with no fields of its own. Its constructor forwards every argument to the
 * base.
 */
using System.Collections.Generic;
using UnityEngine;


public class UseItemAsset : ItemAsset
{
    public UseItemAsset(string itemname, NiveauRare nr,string descr,Sprite spri, List<ItemCraftRecipe> recipe, TypeItem PtypeItem, int lvl) : base(itemname,nr,descr,spri, recipe, PtypeItem, lvl)
    {
     
    }
}
