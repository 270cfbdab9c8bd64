/*
 * Describes a melee weapon item with a damage range and a speed value. Its tooltip text extends
 * the base item text with the translated weapon type, both damage bounds, a computed Dps and the
 * speed, and DegatsMoyen returns the same Dps figure to other code.
 */
using System.Collections.Generic;
using UnityEngine;


public class Arme_Asset : ItemAsset
{
    public Type_Arme type_arme;
    public float degatsMin;
    public float degatsMax;
    public float vitesseatk;

    /// <summary>
    /// Callers pass the maximum damage before the minimum; passing them the other way round would
    /// swap the two bounds shown in the tooltip.
    /// </summary>
    public Arme_Asset(string itemname, NiveauRare nr, string descr, Type_Arme Ta,float  DegatsMax, float DegatsMin, float Vitesseatk, Sprite spri, List<ItemCraftRecipe> recipe, TypeItem PtypeItem,int lvl) : base(itemname, nr, descr, spri, recipe, PtypeItem,lvl)
    {
        this.type_arme = Ta;
        this.degatsMax = DegatsMax;
        this.degatsMin = DegatsMin;
        this.vitesseatk = Vitesseatk;

    }

    public override string Tostring()
    {
        string typearmetraduit = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot(this.type_arme.ToString());
        string degatsmin = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Degats min");
        string degatsmax = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Degats max");
        string vitessetext = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Vitesse");
        string typearmetxt = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("TypeArme");

        return base.Tostring() + "\n<color=#000000ff>"+ typearmetxt + ":" + typearmetraduit + "</color>\n<color=#000000ff><i>" + degatsmin + ": " + degatsMin + "</i>\n</color><color=#000000ff><i>" + degatsmax + ": " + degatsMax + "</i></color>\n<color=#000000ff>Dps : " + (degatsMax +degatsMin)/2/ vitesseatk+ "</color>\n<color=#000000ff>"+vitessetext+": " + vitesseatk + "</color>";
    }

    /// <summary>
    /// Averages the two bounds and divides by the speed value: min 4, max 8 and vitesseatk 2 give
    /// (8 + 4) / 2 / 2 = 3, the same number Tostring labels Dps.
    /// </summary>
    public float DegatsMoyen()
    {
        return (degatsMax +degatsMin)/2 / vitesseatk;
    }
}
