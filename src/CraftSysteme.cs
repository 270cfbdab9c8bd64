/*
 * Shows the craftable items from bdd in pages of ten. Each page is a fresh set of prefab children
 * whose tooltips list every ingredient in green or red, depending on the inventory count. next and
 * precedent shift the index range by ten and rebuild through ouvrir. creerobjet consumes the
 * selected item's ingredients, adds the item, then refreshes the entries in place with mettreajour
 * and redraws the inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using Unitycoding.UIWidgets;

public class CraftSysteme : MonoBehaviour
{
    public BDD_Asset_object bdd;
    public GameObject prefab;
    public Text descriptions;
    public GameObject InvItem;
    public GameObject craftinfo;
    /// <summary>
    /// rangmin and rangmax are the start and exclusive end of the craftable indices on the current
    /// page.
    /// </summary>
    public int rangmin;
    private int rangmax;
    public Text nbpagetxt;
    int nbpagemax = 1;
    int page_courante = 1;
    public Button page_suivante;
    public Button page_precedente;
    public string Description
    {
        get
        {
            return descriptions.text;
        }
        set
        {
            descriptions.text = value;
        }
    }

    void Start()
    {
        // The page count rounds up: 23 craftables give 23/10 = 2 with a remainder of 3, so 3
        // pages. With none, there are 0 pages and the label reads "1/0".
        nbpagemax = bdd.TailleBDDCraftable() / 10;
        if (bdd.TailleBDDCraftable()%10 !=0)
        {
            nbpagemax++;
        }
        // End of the first page; with fewer than ten craftables, the i bound in the build loop
        // stops earlier.
        rangmax = 10;
        nbpagetxt.text = page_courante.ToString() + "/" + nbpagemax.ToString();
        if (nbpagemax > 1)
        {
            page_suivante.interactable = true;
        }
        ouvrir();
        // In gamepad mode the first entry starts selected and the cursor is placed on it.
        if (BoardCreator.Gc == BoardCreator.GameControl.gamepad)
        {
            this.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<ItemCraftSystem>().selectionner();
            CursorControl.SetLocalCursorPos(this.gameObject.transform.GetChild(0).position);
        }
    }


    public void next()
    {
        page_precedente.interactable = true;
        page_courante++;
        if (page_courante==nbpagemax)
        {
            page_suivante.interactable = false;
        }
        // Example with 23 craftables: from page 2 (10 to 20), rangmin becomes 20 and rangmax 30,
        // which is clamped to 23.
        rangmin = rangmin + 10;
        rangmax = rangmax + 10;
        if (rangmax> bdd.TailleBDDCraftable())
        {
            rangmax = bdd.TailleBDDCraftable();
        }
        nbpagetxt.text = page_courante.ToString() + "/" + nbpagemax.ToString();
        ouvrir();
    }

    public void precedent()
    {
        page_suivante.interactable = true;
        page_courante--;
        if (page_courante==1)
        {
            page_precedente.interactable = false;
        }

        rangmin = rangmin - 10;
        // rangmax is rebuilt from the new rangmin rather than decreased, so a clamped end returns
        // to a full page: from 20–23 back to 10–20.
        rangmax = rangmin + 10;
        if (rangmin < 0)
        {
            rangmin = 0;
        }
        nbpagetxt.text = page_courante.ToString() + "/" + nbpagemax.ToString();
        ouvrir();
    }

    public void ouvrir()
    {
        ecraser();
        CreerLesObjetsCraftable();
    }
    /// <summary>
    /// Rewrites the existing children in place, PeuxEtreCraft included.
    /// </summary>
    public void mettreajour()
    {
        // Unlike CreerLesObjetsCraftable, this reuses the children by position, so it expects them
        // to be the current page's entries in order. The header here leaves out the level.
        for (int i = 0,j=rangmin; j < rangmax && i < (bdd.TailleBDDCraftable()); i++,j++)
        {
            GameObject objet = this.gameObject.transform.GetChild(i).gameObject;
            objet.GetComponentInChildren<ItemCraftSystem>().Item = bdd.getItemCraftable(j);
            // Reset to true first. Any ingredient the inventory lacks sets it false, so it stays
            // true only when every ingredient is held in the needed amount.
            objet.GetComponentInChildren<ItemCraftSystem>().PeuxEtreCraft = true;
            string txt = "<color=#000000ff>" + objet.GetComponentInChildren<ItemCraftSystem>().Item.ItemName + "\n";
            for (int x = 0; x < objet.GetComponentInChildren<ItemCraftSystem>().Item.larecette.Count; x++)
            {
                if (InvItem.GetComponent<Inventaire_Item>().EnPossedeAssez(bdd.getItem(objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].Id_object), objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].quantitee))
                {
                    txt += "<color=#00FF00FF>";
                }

                else
                {
                    txt += "<color=#FF0000FF>";
                    objet.GetComponentInChildren<ItemCraftSystem>().PeuxEtreCraft = false;
                }
                // Each line reads name, held count, then needed count, as in "Wood: 3/5", with
                // only the name and held count coloured green or red.
                txt += bdd.getItem(objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].Id_object).ItemName + ": " + InvItem.GetComponent<Inventaire_Item>().QuantiteeItem(bdd.getItem(objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].Id_object)) + "</color>/" + objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].quantitee + "\n";
            }
            txt += "</color>";
            objet.GetComponent<TooltipTrigger>().tooltip = txt;
        }
    }
    private void ecraser()
    {
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so children keep their indices during
            // this loop and each one is reached.
            Destroy(this.gameObject.transform.GetChild(i).gameObject);
        }
    }
    private void CreerLesObjetsCraftable()
    {
        // i < 10 caps a page at ten entries, while j walks the craftable indices from rangmin.
        for (int i=0,j=rangmin; j < rangmax && (i<bdd.TailleBDDCraftable() && i<10);i++,j++)
        {
            GameObject objet = Instantiate(prefab, this.gameObject.transform);
            // A new instance starts with PeuxEtreCraft true, so only the red branch below needs to
            // set it.
            objet.GetComponentInChildren<ItemCraftSystem>().Item=bdd.getItemCraftable(j);
            string txt = "<color=#000000ff>" + objet.GetComponentInChildren<ItemCraftSystem>().Item.ItemName + " (level "+objet.GetComponentInChildren<ItemCraftSystem>().Item.level+")\n";
            for (int x = 0; x < objet.GetComponentInChildren<ItemCraftSystem>().Item.larecette.Count; x++)
            {
                if (InvItem.GetComponent<Inventaire_Item>().EnPossedeAssez(bdd.getItem(objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].Id_object),objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].quantitee))
                {
                    txt += "<color=#00FF00FF>";
                }

                else
                {
                    txt += "<color=#FF0000FF>";
                    objet.GetComponentInChildren<ItemCraftSystem>().PeuxEtreCraft = false;
                }
                txt += bdd.getItem(objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].Id_object).ItemName +": "+ InvItem.GetComponent<Inventaire_Item>().QuantiteeItem(bdd.getItem(objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].Id_object))+"</color>/"+ objet.GetComponentInChildren<ItemCraftSystem>().Item.Larecette[x].quantitee+"\n";
            }
            txt += "</color>";
            objet.GetComponent<TooltipTrigger>().tooltip = txt;
        }
    }

    /// <summary>
    /// Takes away every ingredient and adds the result, then refreshes the list so that the
    /// craftable state reflects the new counts.
    /// </summary>
    public void creerobjet()
    {
        ItemAsset item = ItemCraftSystem.itemSelect.GetComponent<ItemCraftSystem>().Item;
        for (int i = 0; i < item.larecette.Count; i++)
        {
            InvItem.GetComponent<Inventaire_Item>().retirer(bdd.getItem(item.larecette[i].Id_object), item.larecette[i].quantitee);
        }
        InvItem.GetComponent<Inventaire_Item>().ajouter(item);
        mettreajour();
        InvItem.GetComponent<Inventaire_Item>().updateinventaire();
        // If the same item can no longer be made, the button is turned off and the entry is
        // selected twice. The first call deselects it and clears itemSelect, and the second
        // reselects it so it turns red and its description is rebuilt from the refreshed tooltip.
        if (!ItemCraftSystem.itemSelect.GetComponent<ItemCraftSystem>().PeuxEtreCraft)
        {
            GameObject.Find("CrafterButton").GetComponent<Button>().interactable = false;
            GameObject selection = ItemCraftSystem.itemSelect;
            ItemCraftSystem.itemSelect.GetComponent<ItemCraftSystem>().selectionner();
            selection.GetComponent<ItemCraftSystem>().selectionner();
        }
        // The sound is started only when not already playing, so quick repeated crafts don't
        // restart it.
        if (!this.GetComponent<AudioSource>().isPlaying)
        {
            this.GetComponent<AudioSource>().Play();
        }
        
    }
    void Update()
    {
        
    }
}
