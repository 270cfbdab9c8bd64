/*
 * While a Player-tagged collider overlaps the table, shows a key prompt and lets "c" or the craft
 * button toggle the crafting panel. The inventory panel follows the crafting panel's state. Each
 * toggle refreshes the inventory, rebuilds the crafting list, sets BoardCreator.GT and closes the
 * open tooltips.
 */
using Unitycoding.UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class CraftTable : MonoBehaviour
{
    public GameObject UICrafttest;
    public GameObject inventory_UI;
    bool peutouvrir;
    public Text infocommande;
    public GameObject tooltipcraft;
    public GameObject tooltipInv;
    void Start()
    {

    }

    void Update()
    {
        // && binds tighter than ||, so either input counts only while peutouvrir is true.
        if (Input.GetKeyDown("c") && peutouvrir || Input.GetButtonDown("craft") && peutouvrir)
        {
            UICrafttest.SetActive(!UICrafttest.activeSelf);
            inventory_UI.SetActive(UICrafttest.activeSelf);
            inventory_UI.GetComponentInChildren<Inventaire_Item>(true).updateinventaire();

            // Either a CraftSysteme or an ObjetsCraftSystem drives the panel; the list is rebuilt
            // on each toggle. The panel may have just closed, so inactive children count too.
            if (UICrafttest.GetComponentInChildren<CraftSysteme>(true)!=null)
            {
                UICrafttest.GetComponentInChildren<CraftSysteme>(true).ouvrir();
            }
            else
            {
                UICrafttest.GetComponentInChildren<ObjetsCraftSystem>(true).updateUI();
            }
            
            // The inventory panel always takes the crafting panel's state just above, so both are
            // open or both are closed here.
            if (inventory_UI.activeSelf|| UICrafttest.activeSelf)
            {
                BoardCreator.GT = BoardCreator.Gamestatut.craft_inventaire;
            }
            else
            {
                BoardCreator.GT = BoardCreator.Gamestatut.encours;
            }
            // The crafting tooltip is closed only while the crafting panel is active in the
            // hierarchy; the inventory tooltip is closed on every toggle.
            if (UICrafttest.activeInHierarchy)
            {
                tooltipcraft.GetComponent<Tooltip>().Close();
            }
            
            tooltipInv.GetComponent<Tooltip>().Close();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            peutouvrir = true;
            infocommande.gameObject.SetActive(true);
            // The prompt text depends on the current control mode.
            if (BoardCreator.Gc == BoardCreator.GameControl.mouse)
            {
                infocommande.text = "Press C";
            }
            else
            {
                infocommande.text = "Press <color=#0000ffff>X</color>";
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            peutouvrir = false;
            infocommande.gameObject.SetActive(false);
        }
    }
}
