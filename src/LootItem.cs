/*
 * Pickup that holds an ItemAsset. changersprite sets both the item and its sprite. When a
 * Player-tagged collider touches it, the item goes into that player's Inventaire_Item and a
 * notification is posted. The pickup then plays a sound, hides, and is destroyed half a second
 * later.
 */
using UnityEngine;

public class lootItem : MonoBehaviour {
    public ItemAsset item;
    private void Start() {
        StartCoroutine(DesactiverRB());
        this.gameObject.transform.SetParent(GameObject.Find("BoardHolder").transform);
    }

    public void changersprite(Sprite s, ItemAsset Pitem)
    {
        item = Pitem;
        GetComponent<SpriteRenderer>().sprite = s;
    }

    private void Update() { }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<playerControl>().invenoty_UI.GetComponentInChildren<Inventaire_Item>().ajouter(item);
            NotificationSystem.AjouterNotification(item.name + " added");
            this.GetComponent<AudioSource>().Play();
            // The pickup is made transparent and loses its first collider instead of being
            // destroyed at once. This lets the AudioSource keep playing for the 0.5 s before Drop
            // destroys it.
            this.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
            GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(Drop());
            
        }
    }

    private System.Collections.IEnumerator Drop()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }

    private System.Collections.IEnumerator DesactiverRB()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponents<BoxCollider2D>()[1].enabled = false;
    }
}
