/*
 * One drop target of the inventory grid; its first child, if it has one, is the icon it holds. The
 * hover handlers darken the slot and, while Drag.itemBeginDragged is set, hide the icon already in
 * it. A drop either parents the dragged icon here or swaps it with the current occupant.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler
{
    public void mouseenter()
    {
        if (Drag.itemBeginDragged != null && this.item!=null)
        {
            item.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        this.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
    }
    public void mouseexit()
    {
        if (Drag.itemBeginDragged != null && this.item != null)
        {
            item.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        this.GetComponent<Image>().color = new Color(0, 0, 0, 1);
    }

    public GameObject item
    {
        get {
            if (this.transform.childCount > 0)
            {
                return this.transform.GetChild(0).gameObject;
            }
            return null; 
        }
    }
    public void OnDrop(PointerEventData eventData)
    {
        if (Drag.itemBeginDragged != null)
        {
            if (!item)
            {
                Drag.itemBeginDragged.transform.SetParent(transform);
            }

            else
            {
                // SetParent appends the dragged icon after the occupant, so item, which reads
                // child 0, still names the occupant when it is restored to full opacity and sent
                // to the dragged icon's parent as it was at drop time.
                Transform lastposition = Drag.itemBeginDragged.transform.parent;
                Drag.itemBeginDragged.transform.SetParent(transform);
                item.GetComponent<Image>().color = new Color(1, 1, 1, 1);

                item.gameObject.transform.SetParent(lastposition);
            }
        }
        this.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
