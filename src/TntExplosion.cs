/*
 * Damages, by dgs, any Player or Mob that enters its trigger, and removes itself when its
 * animator's first layer reaches the state named "New State".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TntExplosion : MonoBehaviour
{
    public float dgs = 50f;
    IEnumerator Anim()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(this.gameObject);

    }

    private void Update()
    {
        if(this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State"))
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
      
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<Player_stats>().subirDegats(dgs);
        }
        else if (collision.gameObject.tag == "Mob")
        {
            // Mobs are hit too, so a kamikaze blast also harms nearby zombies.
            collision.gameObject.GetComponent<Zombie_Stats>().Applydommage(dgs);
        }
    }

}
