/*
 * Lets a UI element be dragged with the mouse and records it in a static field while it moves.
 * Raycasts are off during the drag, so targets beneath can receive the drop. If nothing has
 * reparented the element by the end, it returns to its start position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drag : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    private Vector3 startposition;
    private Transform startParent;
    public static GameObject itemBeginDragged;
    public Vector3 Startposition { get => startposition; set => startposition = value; }


    private void Update()
    {
        // Scale is forced back to 1 every frame.
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeginDragged = this.gameObject;
        startposition = this.transform.position;
        startParent = this.transform.parent;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        this.transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeginDragged = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        if (this.transform.parent == startParent)
        {
            this.transform.position = startposition;
        }
    }
}
