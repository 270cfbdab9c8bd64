/*
 * A selectable entry that carries a recipe, a list of upgrades (each a new value with its own
 * recipe), a level starting at 0 and an inventory position. selectionner toggles the entry.
 * Selecting sets "CrafterButton" from peuxEtreCraft and "CrafterButton (1)" from
 * peuxEtreAmeliorer, deselects the previous entry, and records this one in the static itemSelect,
 * which is separate from ItemCraftSystem's.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjetCraft : MonoBehaviour
{
    public List<ItemCraftRecipe> recette;
    public static GameObject itemSelect;
    public bool estselectionner;
    bool peuxEtreCraft=true;
    public bool peuxEtreAmeliorer = true;
    float time;
    public int posinv;
    [SerializeField]
    private List<Amelioration> lesameliorations;
    private int lvlObjet=0;

    public List<Amelioration> Lesameliorations
    {
        get
        {
            return lesameliorations;
        }
    }
    public int LvlObjet
    {
        get
        {
            return lvlObjet;
        }
        set
        {
            lvlObjet = value;
        }
    }

    void Start()
    {

    }
    public void selectionner()
    {
        estselectionner = !estselectionner;
        if (estselectionner)
        {
            if (peuxEtreCraft)
            {
                GetComponent<Image>().color = new Color(0, 1, 0);
                GameObject.Find("CrafterButton").GetComponent<Button>().interactable = true;
            }
            else
            {
                GetComponent<Image>().color = new Color(1, 0, 0);
                GameObject.Find("CrafterButton").GetComponent<Button>().interactable = false;
            }
            // Runs after the craft check and sets the colour again, so the colour shows only
            // peuxEtreAmeliorer: a craftable entry that cannot be upgraded turns red.
            if (peuxEtreAmeliorer)
            {
                GetComponent<Image>().color = new Color(0, 1, 0);
                GameObject.Find("CrafterButton (1)").GetComponent<Button>().interactable = true;
            }
            else
            {
                GetComponent<Image>().color = new Color(1, 0, 0);
                GameObject.Find("CrafterButton (1)").GetComponent<Button>().interactable = false;
            }
            // The old entry's deselect path only resets its colour and itemSelect, so the buttons
            // just set keep their state.
            if (itemSelect!=null)
            {
                itemSelect.GetComponent<ObjetCraft>().selectionner();
            }
            itemSelect = this.gameObject;
        }
        else
        {
            GetComponent<Image>().color = new Color(1, 1, 1);
            itemSelect = null;
        }
    }
    public bool PeuxEtreCraft
    {
        get
        {
            return peuxEtreCraft;
        }
        set
        {
            peuxEtreCraft = value;
        }
    }

    /// <summary>
    /// Pairs an upgrade's new value with the ingredients it needs.
    /// </summary>
    [System.Serializable]
    public struct Amelioration
    {
        [SerializeField]
        public float nouvelleValeur;
        [SerializeField]
        public List<ItemCraftRecipe> recette;
    }
}
