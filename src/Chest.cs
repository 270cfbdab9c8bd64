/*
 * Keeps the chest contents in a fixed slot array and mirrors it onto slot images and tooltips.
 * Start loads the contents from the save when BoardCreator.Nomsave is set. While the player stands
 * in the trigger, "c" or the craft button toggles the chest. A toggle plays a clip, animates the
 * chest, shows or hides the chest and inventory panels together and sets BoardCreator.GT. Closing
 * saves through a coroutine that waits on Sauvegarde.saveencours. recupererObjet moves one slot's
 * item into the inventory.
 */
using System.Collections;
using System.Collections.Generic;
using Unitycoding.UIWidgets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chest slots fill from the first empty one; the UI skips empty slots.
/// </summary>
public class Chest : MonoBehaviour
{
    [SerializeField] private AudioClip[] lessons;
    /// <summary>
    /// Index into lessons that advances on each toggle and wraps after 1, so only lessons[0] and
    /// lessons[1] are played, in turn.
    /// </summary>
    private int pos;
    bool open;

    [SerializeField]
    private ObjetsChest[] objetsOfChest;
    private bool canOpen;
    public GameObject ChestUI;
    public GameObject inventory_UI;
    [SerializeField]
    private GameObject[] leslot;
    public GameObject loadimg;
    public GameObject tooltipInv;
    private void Start()
    {
        if (BoardCreator.Nomsave != null)
        {
            Sauvegarde.ChargerCoffre(GameObject.Find("BDD").GetComponent<BDD_Asset_object>(),ref objetsOfChest);
        }
        UpdateUIChest();
    }
    /// <summary>
    /// A slot counts as empty when its item is null; quantity is not checked.
    /// </summary>
    public bool Estvide(int pos)
    {
        return this.objetsOfChest[pos].item == null;
    }
    private void UpdateUIChest()
    {
        // Clearing every slot first keeps a slot whose item was removed from still showing its old
        // sprite.
        removeUichest();
        // Iterates over leslot but indexes objetsOfChest, so objetsOfChest needs at least as many
        // entries as leslot.
        for (int i = 0; i < leslot.Length; i++)
        {
            if (this.objetsOfChest[i].item==null)
            {
                continue;
            }
            this.leslot[i].GetComponent<Image>().sprite = this.objetsOfChest[i].item.spr;
            this.leslot[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
            this.leslot[i].GetComponent<TooltipTrigger>().tooltip = this.objetsOfChest[i].item.Tostring();
        }
    }
    private void removeUichest()
    {
        for (int i = 0; i < leslot.Length; i++)
        {
            this.leslot[i].GetComponent<Image>().sprite = null;
            this.leslot[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            this.leslot[i].GetComponent<TooltipTrigger>().tooltip = "Emplacement vide";
        }
    }
    
    public void ajouterItem(ItemAsset item,int quant)
    {
        bool stop=false;
        // Stops at the first slot with a null item. An item already in the chest is not stacked,
        // and when no slot is free nothing is stored, though the UI still refreshes.
        for (int i = 0; i < objetsOfChest.Length && !stop; i++)
        {
            if (objetsOfChest[i].item==null)
            {
                objetsOfChest[i].item = item;
                objetsOfChest[i].quantite = quant;
                stop = true;
            }
        }
        UpdateUIChest();
    }
    void Update()
    {
        // && binds tighter than ||, so either input counts only while canOpen is true.
        if (Input.GetKeyDown("c") && canOpen || Input.GetButtonDown("craft") && canOpen)
        {
            open = !open;
            this.GetComponent<AudioSource>().clip = lessons[pos];
            this.GetComponent<AudioSource>().Play();
            pos++;
            if (pos > 1)
            {
                pos = 0;
            }
            this.GetComponent<Animator>().SetBool("Open", open);
            ChestUI.SetActive(!ChestUI.activeSelf);
            // The inventory panel takes the chest panel's new state. The true argument on the next
            // line finds Inventaire_Item even when that panel was just hidden.
            inventory_UI.SetActive(ChestUI.activeSelf);
            UpdateUIChest();
            inventory_UI.GetComponentInChildren<Inventaire_Item>(true).updateinventaire();
            if (ChestUI.activeSelf)
            {
                BoardCreator.GT = BoardCreator.Gamestatut.chest;
            }
            else
            {
                BoardCreator.GT = BoardCreator.Gamestatut.encours;
                try
                {
                    // GameObject.Find returns null when no active object is named Tooltip. The
                    // resulting exception is swallowed so that closing still goes on to save.
                    GameObject.Find("Tooltip").GetComponent<Tooltip>().Close();
                }
                catch
                {
                }

                // Raised before save so that the coroutine in load waits until
                // Sauvegarde.saveencours is cleared again before it shows loadimg.
                Sauvegarde.saveencours = true;
                save();
            }
            tooltipInv.GetComponent<Tooltip>().Close();
        }
    }
    public void recupererObjet(int pos)
    {
        this.leslot[pos].GetComponent<Image>().sprite = null;
        this.leslot[pos].GetComponent<Image>().color = new Color(1, 1, 1, 0);
        this.leslot[pos].GetComponent<TooltipTrigger>().tooltip = "Emplacement vide";
        // The item and quantity are copied out before the chest entry is nulled at the end.
        Inventaire_Item.Inventory_objet obj;
        obj.item = this.objetsOfChest[pos].item;
        obj.quantite = objetsOfChest[pos].quantite;
        obj.equiper = false;
        inventory_UI.GetComponentInChildren<Inventaire_Item>().ajouter(obj);
        inventory_UI.GetComponentInChildren<Inventaire_Item>().updateinventaire();
        this.objetsOfChest[pos].item = null;
        this.objetsOfChest[pos].quantite = 0;
    }

    void save()
    {
        StartCoroutine(load());
    }
    /// <summary>
    /// Saves the board, then the chest contents, and waits one frame at a time while the save flag
    /// is up. It then shows loadimg for one second.
    /// </summary>
    IEnumerator load()
    {
        GameObject.Find("GameManager").GetComponent<BoardCreator>().save();
        Sauvegarde.sauvercoffre(GameObject.Find("BDD").GetComponent<BDD_Asset_object>(), objetsOfChest);
        while (Sauvegarde.saveencours)
        {
            yield return null;
        }
        loadimg.SetActive(true);
        yield return new WaitForSeconds(1);
        loadimg.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // canOpen is true only while a Player-tagged collider overlaps the chest trigger.
        if (collision.gameObject.tag == "Player")
        {
            canOpen = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            canOpen = false;
        }
    }
    /// <summary>
    /// A null item marks an empty slot; quantite is reset to 0 when the slot is emptied.
    /// </summary>
    [System.Serializable]
    public struct ObjetsChest
    {
        public ItemAsset item;
        public int quantite;
    }
}
