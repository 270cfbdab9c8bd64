/*
 * Treats two calls to click() within half a second as a double click on a chest slot. On a double
 * click it takes the slot's object out of the chest unless the slot is empty. The slot index is
 * the position of this object's parent among its siblings, found once at Start.
 */
using UnityEngine;

public class DoubleClick : MonoBehaviour
{
    private bool firstclick;
    private float time;
    private int pos;
    // Start is called before the first frame update
    void Start()
    {
        pos = calculerPos();
    }

    public void click()
    {
        if (!firstclick)
        {
            time = Time.time;
            firstclick = true;
        }
        else
        {
            firstclick = false;
            if (!GameObject.Find("chest").GetComponent<Chest>().Estvide(pos))
            {
                GameObject.Find("chest").GetComponent<Chest>().recupererObjet(pos);
            }

        }
    }

    private int calculerPos()
    {
        for (int i = 0; i < gameObject.transform.parent.parent.childCount; i++)
        {
            if (gameObject.transform.parent.parent.GetChild(i) == transform.parent)
            {
                return i;
            }
        }
        return 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so a second click after 0.5 s starts a new pair.
        if (Time.time - time > 0.5f)
        {
            firstclick = false;
        }
    }
}
