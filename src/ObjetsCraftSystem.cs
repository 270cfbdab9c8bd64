/*
 * Drives a crafting panel whose first four children each carry an ObjetCraft. updateUI rebuilds
 * each entry's tooltip, listing every recipe and upgrade ingredient in green or red depending on
 * whether the Inventaire_Item on InvItem holds enough, and sets the craft and upgrade flags from
 * that. creerobjet and AmeliorerObjet act on the static ObjetCraft.itemSelect. They remove the
 * ingredients and refresh the tooltips and inventory icons. If the entry can no longer be paid for
 * again, they deselect it and disable its button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ObjetsCraftSystem : MonoBehaviour
{
    public GameObject InvItem;
    public BDD_Asset_object bdd;
    public inventaire inv;
    void Start()
    {
        updateUI();
    }

    public void updateUI()
    {
        // Exactly four children are read, and the child index j also indexes
        // Player_stats.Tableaudegats.
        for (int j = 0; j < 4; j++)
        {
            List<ItemCraftRecipe> recipeList = transform.GetChild(j).gameObject.GetComponent<ObjetCraft>().recette;
            GameObject objet = this.transform.GetChild(j).gameObject;
            // Both flags start true and any short ingredient clears one, so an entry with an empty
            // recipe stays craftable.
            objet.GetComponent<ObjetCraft>().PeuxEtreCraft = true;
            objet.GetComponent<ObjetCraft>().peuxEtreAmeliorer = true;
            string message;
            message = "Craft:\n";
            for (int i = 0; i < recipeList.Count; i++)
            {
                if (InvItem.GetComponent<Inventaire_Item>().EnPossedeAssez(bdd.getItem(recipeList[i].Id_object), recipeList[i].quantitee))
                {
                    message = $"{message}<color=#00FF00FF>";
                }
                else
                {
                    message = $"{message}<color=#FF0000FF>";
                    // A single red ingredient marks the entry as not craftable.
                    objet.GetComponentInChildren<ObjetCraft>().PeuxEtreCraft = false;
                }
                // Each line reads like "Name: 3/5", with the owned count in the colour and the
                // required count after it.
                message = message + bdd.getItem(recipeList[i].Id_object).ItemName + ": " + InvItem.GetComponent<Inventaire_Item>().QuantiteeItem(bdd.getItem(recipeList[i].Id_object)) +"</color>/"+ recipeList[i].quantitee +"\n";
            }
            message = message + "lvl: " + objet.GetComponent<ObjetCraft>().LvlObjet;
            // LvlObjet indexes Lesameliorations. While levels remain, the next upgrade's recipe is
            // listed. After the last level, the entry shows (Max).
            if ( objet.GetComponent<ObjetCraft>().LvlObjet < objet.GetComponent<ObjetCraft>().Lesameliorations.Count ) {
                message = $"{message}\n";
                message += GameObject.Find("Player").GetComponent<Player_stats>().Tableaudegats[j] + "\n";
                List<ItemCraftRecipe> upgradeRecipeList = objet.GetComponent<ObjetCraft>().Lesameliorations[objet.GetComponent<ObjetCraft>().LvlObjet].recette;
                for (int l = 0; l < upgradeRecipeList.Count; l++)
                {
                    if (InvItem.GetComponent<Inventaire_Item>().EnPossedeAssez(bdd.getItem(upgradeRecipeList[l].Id_object), upgradeRecipeList[l].quantitee))
                    {
                        message = $"{message}<color=#00FF00FF>";
                    }
                    else
                    {
                        message = $"{message}<color=#FF0000FF>";
                        objet.GetComponentInChildren<ObjetCraft>().peuxEtreAmeliorer = false;
                    }
                    message = message + bdd.getItem(upgradeRecipeList[l].Id_object).ItemName + ": " + InvItem.GetComponent<Inventaire_Item>().QuantiteeItem(bdd.getItem(upgradeRecipeList[l].Id_object)) + "</color>/" + upgradeRecipeList[l].quantitee + "\n";
                }
            }
            else
            {
                message = $"{message}(Max)\n";
                message += GameObject.Find("Player").GetComponent<Player_stats>().Tableaudegats[j] + "\n";
            }
            objet.GetComponent<Unitycoding.UIWidgets.TooltipTrigger>().tooltip = message;
        }
    }

    public void creerobjet()
    {
        // ObjetCraft.itemSelect must be set before this runs, or g is null.
        GameObject g = ObjetCraft.itemSelect;
        ObjetCraft objetCraft = g.GetComponent<ObjetCraft>();
        List<ItemCraftRecipe> recipeList = objetCraft.recette;
        for (int i = 0; i < recipeList.Count; i++)
        {
            // retirer takes each amount from every inventory entry with the ingredient's name.
            InvItem.GetComponent<Inventaire_Item>().retirer(bdd.getItem(recipeList[i].Id_object), recipeList[i].quantitee);
        }
        updateUI();
        InvItem.GetComponent<Inventaire_Item>().updateinventaire();
        // inv.setinventaire then receives the entry's posinv and 1.
        inv.setinventaire(objetCraft.posinv, 1);

        // The check runs after payment. If any ingredient is now short for another craft, the
        // button is disabled and the entry deselected.
        for (int i = 0; i < recipeList.Count; i++)
        {
            if (!InvItem.GetComponent<Inventaire_Item>().EnPossedeAssez(bdd.getItem(recipeList[i].Id_object), recipeList[i].quantitee))
            {
                GameObject.Find("CrafterButton").GetComponent<Button>().interactable = false;
                g.GetComponent<ObjetCraft>().selectionner();
                ObjetCraft.itemSelect = null;
                break;
            }
        }
    }

    public void AmeliorerObjet()
    {
        GameObject g = ObjetCraft.itemSelect;
        // Upgrades only while levels remain. Tableaudegats at posinv takes the current level's
        // nouvelleValeur before the level is raised.
        if (g.GetComponent<ObjetCraft>().LvlObjet < g.GetComponent<ObjetCraft>().Lesameliorations.Count)
        {
            List<ItemCraftRecipe> recipeList = g.GetComponent<ObjetCraft>().Lesameliorations[g.GetComponent<ObjetCraft>().LvlObjet].recette;
            for (int i = 0; i < recipeList.Count; i++)
            {
                InvItem.GetComponent<Inventaire_Item>().retirer(bdd.getItem(recipeList[i].Id_object), recipeList[i].quantitee);
            }
            GameObject.Find("Player").GetComponent<Player_stats>().Tableaudegats[g.GetComponent<ObjetCraft>().posinv] = g.GetComponent<ObjetCraft>().Lesameliorations[g.GetComponent<ObjetCraft>().LvlObjet].nouvelleValeur;
            g.GetComponent<ObjetCraft>().LvlObjet++;
            updateUI();
            InvItem.GetComponent<Inventaire_Item>().updateinventaire();
            for (int i = 0; i < recipeList.Count; i++)
            {
                if (!InvItem.GetComponent<Inventaire_Item>().EnPossedeAssez(bdd.getItem(recipeList[i].Id_object), recipeList[i].quantitee))
                {
                    // This button is disabled when the ingredients just paid can no longer be
                    // covered again.
                    GameObject.Find("CrafterButton (1)").GetComponent<Button>().interactable = false;
                    g.GetComponent<ObjetCraft>().selectionner();
                    ObjetCraft.itemSelect = null;
                    break;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
