/*
 * In gamepad mode, moves the crafting selection through this object's children with the
 * Horizontal2 axis and crafts on "ok". A step happens when the axis returns to 0 after being
 * pushed, so holding the stick moves only one entry. The index wraps at both ends, and each step
 * calls selectionner on the ItemCraftSystem in the entry's first child and moves the cursor onto
 * the entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftSystemGamepadControl : MonoBehaviour
{
    /// <summary>
    /// Starts at 0, matching the first entry that CraftSysteme selects in gamepad mode at Start.
    /// </summary>
    int positemselect;
    bool avancer;
    bool reculer;
    void Start()
    {
        
    }

    void Update()
    {
        if (BoardCreator.Gc == BoardCreator.GameControl.gamepad)
        {
            float valeur = Input.GetAxis("Horizontal2");
            if (valeur > 0)
            {
                avancer = true;
            }
            // Example: with 10 children and positemselect at 9, pushing right then releasing gives
            // 10, which wraps to 0.
            if (valeur == 0 && avancer)
            {
                avancer = false;
                positemselect++;
                if (positemselect >= this.gameObject.transform.childCount)
                {
                    positemselect = 0;
                }
                this.gameObject.transform.GetChild(positemselect).gameObject.transform.GetChild(0).gameObject.GetComponent<ItemCraftSystem>().selectionner();
                CursorControl.SetLocalCursorPos(this.gameObject.transform.GetChild(positemselect).position);
            }

            if (valeur < 0)
            {
                reculer = true;
            }
            if (valeur == 0 && reculer)
            {
                reculer = false;
                positemselect--;
                if (positemselect < 0)
                {
                    positemselect = this.gameObject.transform.childCount - 1;
                }
                this.gameObject.transform.GetChild(positemselect).gameObject.transform.GetChild(0).gameObject.GetComponent<ItemCraftSystem>().selectionner();
                
                CursorControl.SetLocalCursorPos(this.gameObject.transform.GetChild(positemselect).position);
            }
            if (Input.GetButtonDown("ok")&&ItemCraftSystem.itemSelect.GetComponent<ItemCraftSystem>().PeuxEtreCraft)
            {
                this.GetComponent<CraftSysteme>().creerobjet();
            }
        }
    }
}
