/*
 * Drives a player projectile. At start it takes its damage from the player's stats, records its
 * spawn point and pushes itself along the player's facing. It removes itself once it is farther
 * than distanceatk from that point, and on touching a wall or a mob it spawns an explosion, goes
 * inert and is destroyed half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Vector3 posIni;
    public float vitesse = 1f;
    public float distanceatk = 10f;
    public float dgsAtk = 1f;
    public GameObject explosion;
    private Player_stats ps;
    // Start is called before the first frame update
    void Start()
    {
        ps=GameObject.Find("Player").GetComponent<Player_stats>();
        // Damage comes from entry 3 of the player's damage table at spawn time, overwriting the
        // inspector value.
        dgsAtk = ps.tableaudegats[3];
        posIni=this.transform.position;
        rgbd = this.GetComponent<Rigidbody2D>();
        if (!GameObject.Find("Player").GetComponent<playerControl>().droite)
        {
            // Flipping the sign here sends the single impulse below to the left when the player is
            // not facing right.
            vitesse = -vitesse;
        }
        rgbd.AddForce(new Vector2(10f * vitesse, 0));

    }
    private Rigidbody2D rgbd;
    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(posIni, this.transform.position)>distanceatk)
        {
            Destroy(this.gameObject);

        }



    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "mur")
        {
            Instantiate(explosion, this.transform.position, Quaternion.identity);
            // The collider is switched off and the sprite made fully transparent, so the
            // projectile can't hit again during the delay before it is destroyed.
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            StartCoroutine(detruire());
            
        }
        if (collider.gameObject.tag == "Mob")
        {
            collider.gameObject.GetComponent<Zombie_Stats>().Applydommage(dgsAtk);
            Instantiate(explosion, this.transform.position, Quaternion.identity);
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            StartCoroutine(detruire());

        }
    }
    private IEnumerator detruire()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}
