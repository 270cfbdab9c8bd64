/*
 * Holds the player's inventory as a list of entries (asset, quantity, equipped flag) and shows it
 * one page at a time in a fixed set of slot objects. Entries are matched by asset name.
 * Construction and Munitions items stack into one quantity, while other items get a new entry each
 * time. Equip and unequip methods flip an entry's flag and copy the asset or its stats onto the
 * Player object. Paging keeps a window [intervalmin, intervalmax) into the list plus a page
 * number. Adding items calls verifier to refresh the counts, and next, back and updateinventaire
 * rebuild the slot icons from that window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventaire_Item : MonoBehaviour
{
    /// <summary>
    /// Entries are structs, so reading one from inv gives a copy. Each change is made on a local
    /// and written back by index.
    /// </summary>
    [System.Serializable]
    public struct Inventory_objet
    {
        public ItemAsset item;
        public int quantite;
        public bool equiper;
    }

    public List<Inventory_objet> inv = new List<Inventory_objet>();
    public List<GameObject> slots;
    public Button next_bt;
    public Button backbt;
    public GameObject obj;
    /// <summary>
    /// intervalmin is the first index of the page shown, inclusive.
    /// </summary>
    int intervalmin;
    /// <summary>
    /// intervalmax is the index where the page shown ends, exclusive.
    /// </summary>
    int intervalmax;
    /// <summary>
    /// The page number shown counts from 1. pagemax holds the page count.
    /// </summary>
    int pagemin = 1;
    int pagemax;
    [SerializeField]
    private Text pages_txt;

    public void viderInventaire()
    {
        // Only the list is emptied. The paging counters and slot icons are left as they are.
        inv.RemoveRange(0, inv.Count);
    }

    public int tailleInventaire()
    {
        return inv.Count;
    }

    /// <summary>
    /// Entries are compared by asset name, so two assets with the same name count as one item.
    /// </summary>
    private bool existe(ItemAsset item)
    {
        for (int i = 0; i < inv.Count; i++)
        {
            if (inv[i].item.name == item.name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when a single entry holds at least the wanted amount. Entries are not summed, so
    /// two entries of 3 do not satisfy a request for 5.
    /// </summary>
    public bool EnPossedeAssez(ItemAsset litem, int quantiteeVoulu)
    {
        if (!existe(litem))
        {
            return false;
        }
        for (int i = 0; i < inv.Count; i++)
        {
            if (inv[i].item.name == litem.name)
            {
                if (inv[i].quantite >= quantiteeVoulu)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the quantity of the first entry with that name, or 0 when there is none.
    /// </summary>
    public int QuantiteeItem(ItemAsset item)
    {
        if (!existe(item))
        {
            return 0;
        }
        for (int i = 0; i < inv.Count; i++)
        {
            if (inv[i].item.name == item.name)
            {
                return inv[i].quantite;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 when nothing matches, which is also a valid index, so callers test existe first.
    /// </summary>
    private int getIndex(ItemAsset item)
    {
        for (int i = 0; i < inv.Count; i++)
        {
            if (inv[i].item.name == item.name)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the child Item icon whose positionDansinventaire() equals j, or null.
    /// </summary>
    private Item iconeDe(int j)
    {
        foreach (Item icone in GetComponentsInChildren<Item>())
            if (icone.positionDansinventaire() == j)
                return icone;
        return null;
    }

    /// <summary>
    /// Unequips arrows first, then every equipped weapon entry, and finally clears the player's
    /// melee slot.
    /// </summary>
    public void DeequiperArme()
    {
        DeequiperMunition();
        for (int j = 0; j < inv.Count; j++)
        {
            if (inv[j].item.typeItem == TypeItem.Arme && inv[j].equiper)
            {
                Inventory_objet entree = inv[j];
                entree.equiper = false;
                inv[j] = entree;
                // The icon showing inv[j], wherever a drag put it, while inv[j] is on the page shown.
                iconeDe(j)?.DeEquiper();
            }
        }
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.cac = null;
    }

    /// <summary>
    /// Unequips every ranged weapon entry and empties the whole quiver: bow, arrows and arrow
    /// count.
    /// </summary>
    public void DeequiperArmeDistance()
    {
        for (int j = 0; j < inv.Count; j++)
        {
            if (inv[j].item.typeItem == TypeItem.Distance && inv[j].equiper)
            {
                Inventory_objet entree = inv[j];
                entree.equiper = false;
                inv[j] = entree;
                iconeDe(j)?.DeEquiper();
            }
        }
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.arc = null;
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.fleches = null;
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.nbfleche = 0;
    }

    /// <summary>
    /// Clears each equipped ammunition entry and the quiver's arrows and count, but leaves the bow
    /// in place.
    /// </summary>
    public void DeequiperMunition()
    {
        for (int j = 0; j < inv.Count; j++)
        {
            if (inv[j].item.typeItem == TypeItem.Munitions && inv[j].equiper)
            {
                Inventory_objet entree = inv[j];
                entree.equiper = false;
                inv[j] = entree;
                iconeDe(j)?.DeEquiper();
            }
        }
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.fleches = null;
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.nbfleche = 0;
    }


    /// <summary>
    /// Only equipped pieces whose slot equals p are unequipped, and their bonuses are undone.
    /// </summary>
    public void DeequiperEquipement(Piece_equipement p)
    {
        for (int j = 0; j < inv.Count; j++)
        {
            if (inv[j].item.typeItem == TypeItem.Piece_equipement && inv[j].equiper)
            {
                Piece_Equipement_Asset piece = (Piece_Equipement_Asset)inv[j].item;
                if (piece.type_de_piece == p)
                {
                    Inventory_objet entree = inv[j];
                    entree.equiper = false;
                    inv[j] = entree;
                    iconeDe(j)?.DeEquiper();
                    switch (piece.type_de_piece)
                    {
                        case Piece_equipement.tete:
                            GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.tete = null;
                            break;
                        case Piece_equipement.buste:
                            GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.corps = null;
                            break;
                        case Piece_equipement.botte:
                            GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.bottes = null;
                            break;
                    }
                    // Health keeps its ratio. At 50/100 with a +20 piece, vie_max drops to 80 and
                    // vie becomes 40.
                    float ratioVie = GameObject.Find("Player").GetComponent<Player_stats>().vie / GameObject.Find("Player").GetComponent<Player_stats>().vie_max;
                    GameObject.Find("Player").GetComponent<Player_stats>().vie_max -= piece.ptsViEnPlus;
                    GameObject.Find("Player").GetComponent<Player_stats>().vie = GameObject.Find("Player").GetComponent<Player_stats>().vie_max * ratioVie;
                    // Defence points are removed from poison resistance, floored at 0. Speed is
                    // floored at 0 the same way.
                    GameObject.Find("Player").GetComponent<Player_stats>().ResistanceEmpoisonement -= piece.ptsdef;
                    if(GameObject.Find("Player").GetComponent<Player_stats>().ResistanceEmpoisonement < 0)
                    {
                        GameObject.Find("Player").GetComponent<Player_stats>().ResistanceEmpoisonement = 0;
                    }
                    GameObject.Find("Player").GetComponent<Player_stats>().speed -= piece.speed;
                    if (GameObject.Find("Player").GetComponent<Player_stats>().speed < 0)
                    {
                        GameObject.Find("Player").GetComponent<Player_stats>().speed = 0;
                    }
                }
            }
        }
    }



    /// <summary>
    /// Marks entry pos as equipped and makes it the melee weapon, taking its attack speed. The
    /// asset must be an Arme_Asset, or the cast throws.
    /// </summary>
    public void EquiperArme(int pos)
    {
        Inventory_objet entree = inv[pos];
        entree.equiper = true;
        inv[pos] = entree;
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.cac = (Arme_Asset)inv[pos].item;
        GameObject.Find("Player").GetComponent<playerControl>().vitesseatk = GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.cac.vitesseatk;
    }

    public void EquiperMunition(int pos)
    {
        Inventory_objet entree = inv[pos];
        entree.equiper = true;
        inv[pos] = entree;
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.fleches = (MunitionAsset)inv[pos].item;
        // The arrow count is copied from the entry's quantity when the arrows are equipped.
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.nbfleche = inv[pos].quantite;
    }

    public void EquiperArmeDistance(int pos)
    {
        Inventory_objet entree = inv[pos];
        entree.equiper = true;
        inv[pos] = entree;
        GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.arc = (ArmeDistanceAsset)inv[pos].item;
        GameObject.Find("Player").GetComponent<playerControl>().vitesseatk = GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.carquois.arc.vitesseatk;
    }

    /// <summary>
    /// Mirrors DeequiperEquipement. At 50/100 with +20, health becomes 60/120, and the defence and
    /// speed bonuses are added.
    /// </summary>
    public void EquiperEquipement(int pos)
    {
        Inventory_objet entree = inv[pos];
        entree.equiper = true;
        inv[pos] = entree;
        Piece_Equipement_Asset piece = (Piece_Equipement_Asset)inv[pos].item;
        switch (piece.type_de_piece)
        {
            case Piece_equipement.tete:
                GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.tete = piece;
                break;
            case Piece_equipement.buste:
                GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.corps = piece;
                break;
            case Piece_equipement.botte:
                GameObject.Find("Player").GetComponent<Player_stats>().equipementjoueur.bottes = piece;
                break;
        }
        float ratioVie = GameObject.Find("Player").GetComponent<Player_stats>().vie / GameObject.Find("Player").GetComponent<Player_stats>().vie_max;
        GameObject.Find("Player").GetComponent<Player_stats>().vie_max += piece.ptsViEnPlus;
        GameObject.Find("Player").GetComponent<Player_stats>().vie = GameObject.Find("Player").GetComponent<Player_stats>().vie_max * ratioVie;
        GameObject.Find("Player").GetComponent<Player_stats>().ResistanceEmpoisonement += piece.ptsdef;
        GameObject.Find("Player").GetComponent<Player_stats>().speed += piece.speed;
    }

    /// <summary>
    /// A new item, or a repeat of a non-stacking type, becomes a new entry with quantity 1 and
    /// extends the page end. A repeat of a stacking type adds 1 to the existing entry.
    /// </summary>
    public void ajouter(ItemAsset obj)
    {
        if (existe(obj))
        {
            if (obj.typeItem == TypeItem.Construction || obj.typeItem == TypeItem.Munitions)
            {
                Inventory_objet entree = inv[getIndex(obj)];
                entree.quantite = entree.quantite + 1;
                inv[getIndex(obj)] = entree;
            }
            else
            {
                Inventory_objet entree;
                entree.item = obj;
                entree.quantite = 1;
                entree.equiper = false;
                inv.Add(entree);
                // verifier then caps the end at one page past intervalmin.
                intervalmax++;
            }
        }
        else
        {
            Inventory_objet entree;
            entree.item = obj;
            entree.quantite = 1;
            entree.equiper = false;
            inv.Add(entree);
            intervalmax++;
        }
        verifier();
    }

    public void ajouter(Inventory_objet obj)
    {
        // An existing Construction entry gets the new quantity added to its own.
        // Everything else is appended, even when it duplicates an existing entry.
        if (existe(obj.item) && obj.item.typeItem == TypeItem.Construction)
        {
            Inventory_objet entree = inv[getIndex(obj.item)];
            entree.quantite = entree.quantite + obj.quantite;
            inv[getIndex(obj.item)] = entree;
        }
        else
        {
            inv.Add(obj);
        }
        verifier();
    }

    /// <summary>
    /// Looks up an asset by id in BDD_Asset_object on the BDD object. IdItem does the reverse
    /// lookup.
    /// </summary>
    public ItemAsset getitem(int id)
    {
        return GameObject.Find("BDD").GetComponent<BDD_Asset_object>().getItem(id);
    }

    public int IdItem(ItemAsset item)
    {
        return GameObject.Find("BDD").GetComponent<BDD_Asset_object>().getPosItem(item);
    }

    /// <summary>
    /// Returns the first slot whose icon holds this exact asset, compared by reference, or 0 when
    /// no slot does.
    /// </summary>
    private int getindexSlot(ItemAsset item)
    {
        for (int i = 0; i < slots.Count; i++)
        {

            if (slots[i].transform.childCount != 0 && slots[i].GetComponentInChildren<Item>().Items.item == (item))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// g is reparented once for each slot that already has a child, so it ends up under the last
    /// such slot. It stays put when no slot has a child.
    /// </summary>
    private void ajouterdansemplacementvide(GameObject g)
    {
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].transform.childCount != 0)
            {
                g.transform.SetParent(slots[i].transform);
            }
        }
    }




    // Start is called before the first frame update
    void Start()
    {
        if (inv == null)
        {
            inv = new List<Inventory_objet>();
        }
        // The page count is a ceiling over 12 with a minimum of one. 25 entries give 2 + 1 = 3
        // pages, and 0 entries give 1.
        pagemax = inv.Count / 12;
        if (inv.Count % 12 != 0)
        {
            pagemax += 1;
        }
        if (pagemax == 0)
        {
            pagemax = 1;
        }
        pages_txt.text = "Page 1/" + pagemax;
        // The first page covers the first slots.Count entries. If more remain, Next is enabled.
        if (inv.Count <= slots.Count)
        {
            intervalmax = inv.Count;
        }
        else
        {
            intervalmax = slots.Count;
            next_bt.interactable = true;
        }
        // The inventory panel, two parents up, starts hidden.
        gameObject.transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Recomputes the page count and the current page's end after the list grows. This method can
    /// enable Next but never disables it.
    /// </summary>
    private void verifier()
    {
        pagemax = inv.Count / 12;
        if (inv.Count % 12 != 0)
        {
            pagemax += 1;
        }
        if (pagemax == 0)
        {
            pagemax = 1;
        }
        // The page shown stays the same.
        pages_txt.text = "Page " + pagemin + "/" + pagemax;
        // With intervalmin 12 and 12 slots, 20 entries end the page at 20. With 30 entries it ends
        // at 24 and Next is enabled.
        if (inv.Count <= intervalmin + slots.Count)
        {
            intervalmax = inv.Count;
        }
        else
        {
            intervalmax = intervalmin + slots.Count;
            next_bt.interactable = true;
        }
    }

    public void OpenInventory()
    {
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so each slot's child count stays the same
    /// while its loop runs.
    /// </summary>
    private void removeInventaireUI()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].transform.childCount != 0)
            {
                try
                {
                    for (int j = 0; j < slots[i].transform.childCount; j++)
                    {
                        Destroy(slots[i].transform.GetChild(j).gameObject);
                    }
                }
                catch
                {

                }
            }
        }
    }

    /// <summary>
    /// Entry i of the window goes into slot i minus intervalmin, and each icon is given its index i
    /// into inv.
    /// </summary>
    public void updateinventaire()
    {
        removeInventaireUI();


        for (int i = intervalmin, j = 0; i < intervalmax && j < slots.Count; i++, j++)
        {
            GameObject icone = Instantiate(obj);
            icone.GetComponent<Item>().Items = inv[i];
            icone.GetComponent<Item>().position = i;
            icone.GetComponent<Item>().activer();
            icone.transform.SetParent(slots[j].transform);
        }
    }

    /// <summary>
    /// Moves the window forward one page of 12. With 30 entries, [0,12) becomes [12,24), then
    /// [24,30), where Next is disabled.
    /// </summary>
    public void next()
    {
        backbt.interactable = true;
        intervalmin += 12;
        pagemin += 1;
        pages_txt.text = "Page " + pagemin + "/" + pagemax;
        if (intervalmin >= inv.Count)
        {
            intervalmin = inv.Count - 1;
        }
        intervalmax += 12;
        if (intervalmax >= inv.Count)
        {
            intervalmax = inv.Count;
            next_bt.interactable = false;
        }
        updateinventaire();
    }

    /// <summary>
    /// With 12 slots, back from [24,30) gives [12,24), and back from [12,24) gives [0,12).
    /// </summary>
    public void back()
    {
        next_bt.interactable = true;
        intervalmin -= 12;
        pagemin -= 1;
        pages_txt.text = "Page " + pagemin + "/" + pagemax;
        // The start is clamped at 0 and the end follows it by a page. Back is disabled on the
        // first page.
        if (intervalmin < 0)
        {
            intervalmin = 0;
        }
        intervalmax = intervalmin + slots.Count;
        if (intervalmax <= slots.Count)
        {
            intervalmax = slots.Count;
            backbt.interactable = false;
        }
        updateinventaire();
    }

    /// <summary>
    /// Subtracts quant from every entry with that name and clears its equipped flag. An entry that
    /// reaches exactly 0 is removed and the page end shrinks by one.
    /// </summary>
    public void retirer(ItemAsset item, int quant)
    {
        for (int i = 0; i < inv.Count; i++)
        {
            if (inv[i].item.name == item.name)
            {
                Inventory_objet entree;
                entree.item = inv[i].item;
                entree.quantite = inv[i].quantite - quant;
                entree.equiper = false;
                if (entree.quantite == 0)
                {
                    inv.RemoveAt(i);
                    intervalmax--;
                }
                else
                {
                    inv[i] = entree;
                }
            }
        }
    }


}
