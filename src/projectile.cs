/*
 * Player shot, launched once by a force at Start and destroyed once it travels farther than
 * distanceatk from its spawn point. When it hits a mur or Mob collider, it hides, stops colliding
 * and is destroyed 0.25 s later. A Mob takes damage first.
 */
using System.Collections;
using UnityEngine;

public class projectile : MonoBehaviour
{
    private Vector3 posIni;
    public float vitesse = 1;
    public float distanceatk = 10;
    private Rigidbody2D rgbd;
    public float dgsAtk = 1;

    private Player_stats ps;
    void Start()
    {
        posIni = transform.position;
        ps = GameObject.Find("Player").GetComponent<Player_stats>();
        // The inspector value of dgsAtk is replaced by the player's tableaudegats[1].
        dgsAtk = ps.tableaudegats[1];

       
        rgbd = GetComponent<Rigidbody2D>();
        if (!GameObject.Find("Player").GetComponent<playerControl>().droite) {

            // Direction comes from the player's droite flag at spawn, so vitesse 1 while facing
            // left gives a force of (-10, 0).
            vitesse = -vitesse;
        }
        rgbd.AddForce(new Vector2(10 * vitesse, 0));
      

    }

    // Update is called once per frame
    void Update()
    {

        if (Vector3.Distance(posIni, this.transform.position) > distanceatk)
        {
            Destroy(this.gameObject);
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.gameObject.tag == "mur")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            this.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
            StartCoroutine(detruire());
        }


        if (collider.gameObject.tag == "Mob")
        {
            collider.gameObject.GetComponent<Zombie_Stats>().Applydommage(dgsAtk);
            GetComponent<BoxCollider2D>().enabled = false;
            this.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);

            StartCoroutine(detruire());
        }

    }

    IEnumerator detruire()
    {
        yield return new WaitForSeconds(0.25f);
        Destroy(this.gameObject);

    }
}
