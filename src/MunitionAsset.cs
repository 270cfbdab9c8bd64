/*
 * Ammunition item that adds an integer damage value, shown as a Dps line under the base tooltip
 * text.
 */
using System.Collections.Generic;
using UnityEngine;

public class MunitionAsset : ItemAsset
{
    public int degats;
    public MunitionAsset(string itemname, NiveauRare nr, string descr, Piece_equipement Ppe,int PtsDegats, Sprite spri, List<ItemCraftRecipe> recipe, TypeItem PtypeItem,int lvl) : base(itemname, nr, descr, spri, recipe, PtypeItem,lvl)
    {
        this.degats = PtsDegats;
    }

    public override string Tostring()
    {
        return base.Tostring() + "\n <color=#000000ff>Dps : " + degats + "</color>";
    }
}
