/*
 * Describes a ranged weapon item. On top of the shared item data it stores a weapon type, damage,
 * a speed value and a maximum range, and its Tostring appends these, with translated labels, to
 * the base tooltip text.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmeDistanceAsset : ItemAsset
{
    public Type_Arme type_arme;
      public float degats;
    public float vitesseatk;
    public float distance;

    /// <summary>
    /// The range argument comes after the item type and before the level, unlike the other weapon
    /// values, which come before the sprite.
    /// </summary>
    public ArmeDistanceAsset(string itemname, NiveauRare nr, string descr, Type_Arme Ta,float  Degats, float Vitesseatk, Sprite spri, List<ItemCraftRecipe> recipe, TypeItem PtypeItem,float PDistance,int lvl) : base(itemname, nr, descr, spri, recipe, PtypeItem,lvl)
    {
        this.type_arme = Ta;
        this.degats = Degats;
        this.vitesseatk = Vitesseatk;
        distance = PDistance;
    }

    public override string Tostring()
    {
        string typearmetraduit = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot(this.type_arme.ToString());
        string vitessetext = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Vitesse");
        string distancetext = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("DistanceMax");
        string typearmetxt = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("TypeArme");
        // Dps is damage divided by the speed value, so a larger speed lowers it: degats 12 with
        // vitesseatk 3 shows 4.
        return base.Tostring() + "\n<color=#000000ff><i>"+ typearmetxt+":" + typearmetraduit + "\nDps : " + degats / vitesseatk + "\n" + vitessetext + ": " + vitesseatk + "\n"+ distancetext+ ": " + distance + "</i></color>";
    }

}
