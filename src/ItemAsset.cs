/*
 * Base data shared by the item kinds: name key, rarity, description, recipe, sprite, type and
 * required level, with assets created in the editor through the asset menu. Display text is looked
 * up on each call through the ObjectTraductionEngine component found on the ObjectEngine object.
 * Subclasses extend Tostring by appending their own lines to this base text.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="NewObject",menuName ="Mes Objets/Objet")]
public class ItemAsset : ScriptableObject
{

    public string itemName;
    public NiveauRare Niveau_de_rarete;
    [Multiline(3)]
    public string description;
    public List<ItemCraftRecipe> larecette;
    public Sprite spr;
    public TypeItem typeItem;
    public int level;

    public string Description { get { return this.description; } }

    private Slot s;

    /// <summary>
    /// Returns entry 0 of the translation of itemName, the same string Tostring shows in bold.
    /// </summary>
    public string ItemName { get { return GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduire(this.itemName)[0]; } }

    public List<ItemCraftRecipe> Larecette { get { return this.larecette; } }

    public ItemAsset(string itemname, NiveauRare nr, string descr,Sprite spri, List<ItemCraftRecipe> recipe, TypeItem PtypeItem,int Plevel)
    {
        this.Niveau_de_rarete = nr;
        this.itemName = itemname;
        this.description = descr;
        spr = spri;
        this.larecette = recipe;
        this.typeItem = PtypeItem;
        this.level = Plevel;

    }
    public virtual string Tostring()
    {

        // Uses the first two entries of the array traduire returns: entry 0 as the bold title line
        // and entry 1 as the line beneath it.
        string[] name=GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduire(itemName);
        string lvl = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Niveau");
        string rare = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot("Rareté");
        string raretxt = GameObject.Find("ObjectEngine").GetComponent<ObjectTraductionEngine>().traduireMot(this.Niveau_de_rarete.ToString());
        return "<b><color=#000000ff>"+name[0]+"</color></b>\n<color=#000000ff>"+name[1]+"</color>\n<color=#000000ff>"+rare+": " + raretxt + "</color>\n<color=#000000ff>"+lvl+": " + level + "</color>";


    }

}
