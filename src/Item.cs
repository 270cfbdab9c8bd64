/*
 * Backs one inventory icon: it holds the inventory entry it shows, tints itself orange while that
 * entry is equipped and shows the entry's text in a tooltip. A double click equips or unequips the
 * entry through the Inventaire_Item component two levels up its hierarchy. While the chest screen
 * is open, a double click instead moves the whole stack into the chest. Equip state lives in two
 * places, the entry's equiper flag and the inventory component, and each branch updates both as
 * well as the tint.
 */
using UnityEngine;
using UnityEngine.UI;
using Unitycoding.UIWidgets;

public class Item : MonoBehaviour
{
    [SerializeField]
    private Inventaire_Item.Inventory_objet items;

    /// <summary>
    /// The setter swaps in the entry's sprite and tints the icon orange when the entry is equipped.
    /// Otherwise it leaves the current color alone, so an unequipped entry keeps whatever tint the
    /// icon already had.
    /// </summary>
    public Inventaire_Item.Inventory_objet Items { get => items; set { items = value; GetComponent<Image>().sprite = items.item.spr; if (items.equiper) { GetComponent<Image>().color = new Color(1f, 0.5f, 0f); } } }
    // The index in the inventory of the entry shown, set when the page is drawn; a drag keeps it.
    public int position;
    private bool firstclick;
    /// <summary>
    /// Time.time of the last arming click; Update compares against it every frame.
    /// </summary>
    private float time;
    // Start is called before the first frame update
    public void Start()
    {
        this.time = Time.time;
    }

    /// <summary>
    /// Double-click handler. The first call only arms the timer. A second call within 0.5 s acts
    /// and disarms it, as Update does after that window.
    /// </summary>
    public void click()
    {
        if(!firstclick)
        {
            this.time = Time.time;
            firstclick = true;
        }
        else
        {
            firstclick = false;
            // This branch runs on every screen except the chest one. The level check below guards
            // only equipping, so moving an item to the chest ignores its level.
            if (BoardCreator.GT != BoardCreator.Gamestatut.chest)
            {
                // An item whose level is above the player's Lvl is ignored silently: the double
                // click is consumed and nothing changes.
                if (items.item.level <= GameObject.Find("Player").GetComponent<Player_stats>().Lvl)
                { 
                // Each item kind has its own equip rule. The flag is tested first, so the first
                // branch sets it to true and equips, and the else branch sets it to false and
                // unequips.
                if (items.item is Arme_Asset)
                {
                    if (!items.equiper)
                    {
                        items.equiper = !items.equiper;
                        // Melee and ranged weapons exclude each other: equipping a melee weapon
                        // first clears both weapon slots, then records this entry.
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArmeDistance();
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArme();
                        // The icon keeps the inventory position of its entry, even after a drag.
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().EquiperArme(positionDansinventaire());
                        GetComponent<Image>().color = new Color(1f, 0.5f, 0f);
                    }
                    else
                    {
                        items.equiper = !items.equiper;
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArme();
                        GetComponent<Image>().color = new Color(1f, 1f, 1f);
                    }
                }
                else if (items.item is Piece_Equipement_Asset)
                {
                    if (!items.equiper)
                    {
                        items.equiper = !items.equiper;
                        Piece_Equipement_Asset pe = (Piece_Equipement_Asset)items.item;
                        // Armor pieces displace only the equipped piece with the same
                        // type_de_piece, so pieces of different types can be worn together.
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperEquipement(pe.type_de_piece);
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().EquiperEquipement(positionDansinventaire());
                        GetComponent<Image>().color = new Color(1f, 0.5f, 0f);
                    }
                    else
                    {
                        items.equiper = !items.equiper;
                        Piece_Equipement_Asset pe = (Piece_Equipement_Asset)items.item;
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperEquipement(pe.type_de_piece);
                        GetComponent<Image>().color = new Color(1f, 1f, 1f);
                    }
                }
                else if (items.item is ArmeDistanceAsset)
                {
                    if (!items.equiper)
                    {
                        items.equiper = !items.equiper;
                        // Mirrors the melee case: both weapon slots are cleared before the ranged
                        // weapon is recorded.
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArme();
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArmeDistance();
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().EquiperArmeDistance(positionDansinventaire());
                        GetComponent<Image>().color = new Color(1f, 0.5f, 0f);
                    }
                    else
                    {
                        items.equiper = !items.equiper;
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArmeDistance();
                        GetComponent<Image>().color = new Color(1f, 1f, 1f);
                    }
                }
                else if (items.item is MunitionAsset)
                {
                    if (!items.equiper)
                    {
                        items.equiper = !items.equiper;
                        // Ammunition has a slot of its own and displaces only other ammunition.
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperMunition();
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().EquiperMunition(positionDansinventaire());
                        GetComponent<Image>().color = new Color(1f, 0.5f, 0f);
                    }
                    else
                    {
                        items.equiper = !items.equiper;
                        this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperMunition();
                        GetComponent<Image>().color = new Color(1f, 1f, 1f);
                    }
                }
            }
        }
        else
        {
                // The whole stack, items.quantite, moves: it is added to the chest, then removed
                // from the inventory, and then the inventory view is redrawn.
                GameObject.Find("chest").GetComponent<Chest>().ajouterItem(items.item, items.quantite);
                this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().retirer(items.item, items.quantite);
                this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().updateinventaire();
                // After moving, an equipped item is forced unequipped so the player doesn't keep
                // stats from an item it no longer holds; what else is equipped stays.
                if (items.item is Arme_Asset && items.equiper)
                {
                    items.equiper =false;
                            this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArme();
                    GetComponent<Image>().color = new Color(1f, 1f, 1f);
                }
                else if (items.item is Piece_Equipement_Asset && items.equiper)
                {

                    items.equiper = false;
                    Piece_Equipement_Asset pe = (Piece_Equipement_Asset)items.item;
                            this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperEquipement(pe.type_de_piece);
                    GetComponent<Image>().color = new Color(1f, 1f, 1f);
                }
                else if (items.item is ArmeDistanceAsset && items.equiper)
                {
                    items.equiper = false;
                    this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperArmeDistance();
                    GetComponent<Image>().color = new Color(1f, 1f, 1f);
                }
                else if (items.item is MunitionAsset && items.equiper)
                {
                    items.equiper = false;
                    this.transform.parent.parent.gameObject.GetComponent<Inventaire_Item>().DeequiperMunition();
                    GetComponent<Image>().color = new Color(1f, 1f, 1f);
                }
            }
        }
    }


    /// <summary>
    /// Returns the inventory index this icon shows, wherever a drag has put it.
    /// </summary>
    public int positionDansinventaire()
    {
        return position;
    }
    /// <summary>
    /// Clears only the flag and the tint; unlike the unequip branches of click, it does not call
    /// the inventory component.
    /// </summary>
    public void DeEquiper()
    {
        items.equiper = false;
        GetComponent<Image>().color = new Color(1f, 1f, 1f);
    }
    /// <summary>
    /// Shows the tooltip with the item's text followed by the stack size; for example, a stack of 3
    /// adds a line reading x3.
    /// </summary>
    public void activer()
    {
        this.GetComponent<TooltipTrigger>().ShowBackground = true;
        this.GetComponent<TooltipTrigger>().tooltip = items.item.Tostring() + "\n<color=#000000ff><i>x" + items.quantite.ToString() + "</i></color>";
        
    }
    /// <summary>
    /// Rebuilds the same text as activer but leaves ShowBackground as it is.
    /// </summary>
    public void mettreajour()
    {
        this.GetComponent<TooltipTrigger>().tooltip = items.item.Tostring()+"\n<color=#000000ff><i>x" + items.quantite.ToString() + "</i></color>";

    }
    /// <summary>
    /// Hides only the tooltip background; the text stays set.
    /// </summary>
    public void deactiver()
    {
        this.GetComponent<TooltipTrigger>().ShowBackground = false;
    }





    // Update is called once per frame
    void Update()
    {
        // Once more than 0.5 s have passed since the arming click, the pending first click
        // expires, so two slow clicks each count as a first click.
        if (Time.time - time > 0.5f)
        {
            this.firstclick = false;
        }
       // Scale is forced back to 1 every frame. SetParent keeps world scale by default, so
       // reparenting into a slot with a different scale could otherwise change the icon's local
       // scale.
       this.transform.localScale = new Vector3(1, 1, 1);
    }
}
