/*
 * One entry in the crafting list. The static itemSelect holds the selected entry, shared by all
 * entries. selectionner toggles the entry. Selecting deselects the previous entry, colours this
 * one green or red by PeuxEtreCraft, sets the CrafterButton to match, and writes the description
 * into the CraftSysteme two levels up. Setting Item also sets the entry's sprite.
 */
using Unitycoding.UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class ItemCraftSystem : MonoBehaviour
{
    ItemAsset item;

    /// <summary>
    /// Shared by all entries, so selecting one clears the previous; it is null when none is
    /// selected.
    /// </summary>
    public static GameObject itemSelect;
    bool estselectionner;
    bool peuxEtreCraft=true;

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
    public ItemAsset Item
    {
        get
        {
            return item;
        }
        set
        {
            item = value;
            // The sprite is read at once, so the value must not be null.
            GetComponent<Image>().sprite = item.spr;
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
            // Deselecting the old entry sets itemSelect to null and turns the button off, so it
            // comes before the button is set and itemSelect assigned.
            if (itemSelect!=null)
            {
                itemSelect.GetComponent<ItemCraftSystem>().selectionner();
            }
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


            itemSelect = this.gameObject;
            // Expects the entry to sit under a parent holding the TooltipTrigger, itself under an
            // object holding CraftSysteme. The description is that tooltip followed by the item's
            // Description.
            this.gameObject.transform.parent.parent.gameObject.GetComponent<CraftSysteme>().Description = this.gameObject.transform.parent.gameObject.GetComponent<TooltipTrigger>().tooltip;

            this.gameObject.transform.parent.parent.gameObject.GetComponent<CraftSysteme>().Description += this.Item.Description+"\n";
        }
        else
        {
            // Deselecting restores white, turns the button off and empties the description.
            GetComponent<Image>().color = new Color(1, 1, 1);
            GameObject.Find("CrafterButton").GetComponent<Button>().interactable = false;
            this.gameObject.transform.parent.parent.gameObject.GetComponent<CraftSysteme>().Description = "";
            itemSelect = null;
        }
    }
    public void craft()
    {
        
    }
}
