using System.Collections;
using UnityEngine;

/// <summary>
/// Arrow loosed by the bow. playerControl sets distance and dgs from the charge; it flies the way the
/// player faces, hurts the first Mob it touches, stops at a wall and ends past its distance.
/// </summary>
public class Arrow : MonoBehaviour
{
    public float distance;
    public float dgs;
    public float vitesse = 1f;
    private Vector3 posIni;
    private Rigidbody2D rgbd;

    void Start()
    {
        posIni = transform.position;
        rgbd = GetComponent<Rigidbody2D>();
        if (!GameObject.Find("Player").GetComponent<playerControl>().droite)
        {
            vitesse = -vitesse;
        }
        rgbd.AddForce(new Vector2(10f * vitesse, 0));
    }

    void Update()
    {
        if (Vector3.Distance(posIni, transform.position) > distance)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Mob")
        {
            collider.gameObject.GetComponent<Zombie_Stats>().Applydommage(dgs);
            arreter();
        }
        else if (collider.gameObject.tag == "mur")
        {
            arreter();
        }
    }

    /// <summary>
    /// The arrow stops and can hit nothing more; it goes a moment later, as the other shots do.
    /// </summary>
    private void arreter()
    {
        rgbd.velocity = Vector2.zero;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        StartCoroutine(detruire());
    }

    IEnumerator detruire()
    {
        yield return new WaitForSeconds(0.25f);
        Destroy(this.gameObject);
    }
}
