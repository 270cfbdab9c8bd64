/*
 * Drives a zombie that walks toward its player target while alive and lights a fuse once a short
 * raycast finds an object tagged Player. The rays go sideways in the facing direction and straight
 * up and down. When the fuse runs out it spawns an explosion prefab carrying the attack damage and
 * then deals itself a lethal hit. The detonateuractioner flag allows one fuse per zombie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KamikazeZombie : Zombie_IA
{
    [SerializeField]
    private float tmpdetonation;
    private bool detonateuractioner = false;

    [SerializeField]
    private GameObject tntexplosion;

    void Update()
    {
        if ((GetComponent<Zombie_Stats>().vie > 0))
        {

            RaycastHit2D hit;

            // It only moves while farther than distanceAtk; within that range it stops and is
            // flagged as in attack position.
            if (player != null && Vector3.Distance(player.transform.position, transform.position) > distanceAtk)
            {

                float step = vitesse * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
                positionatk = false;

            }
            else
            {

                if (player != null)
                {
                    if (Time.time - temps >= vitessatk)
                    {
                        temps = Time.time;
                    }
                }
                positionatk = player != null;
            }


            // An unflipped sprite casts the side ray toward negative x, a flipped one toward
            // positive x.
            int multipl = 1;
            if (GetComponent<SpriteRenderer>().flipX == false)
            {
                multipl = -1;
            }

            hit = Physics2D.Raycast(transform.position, new Vector2(multipl, 0), 1f, test);
            if (hit && hit.transform.gameObject.tag == "Player")
            {
                player = hit.transform.gameObject;
                if (detonateuractioner == false)
                {
                    StartCoroutine(Detonateur());
                }
            }


            multipl = 1;
            hit = Physics2D.Raycast(transform.position, new Vector2(0, multipl), 2f, test);
            if (hit && hit.transform.gameObject.tag == "Player")
            {
                player = hit.transform.gameObject;
                // The vertical rays also copy the player's flipX, so the zombie faces the way the
                // player faces.
                GetComponent<SpriteRenderer>().flipX = hit.transform.gameObject.GetComponent<SpriteRenderer>().flipX;
                if (detonateuractioner == false)
                {
                    StartCoroutine(Detonateur());
                }
            }

            multipl = -1;
            hit = Physics2D.Raycast(transform.position, new Vector2(0, multipl), 2f, test);
            if (hit && hit.transform.gameObject.tag == "Player")
            {
                player = hit.transform.gameObject;
                GetComponent<SpriteRenderer>().flipX = hit.transform.gameObject.GetComponent<SpriteRenderer>().flipX;
                if (detonateuractioner == false)
                {
                    StartCoroutine(Detonateur());
                }
            }


        }
    }

    private void BOOM()
    {
        GameObject explosion = Instantiate(tntexplosion, transform.position, Quaternion.identity);
        explosion.GetComponent<TntExplosion>().dgs = degatsatk;
    }



    IEnumerator Detonateur()
    {
        // StartCoroutine runs this body up to the first yield at once, so the flag is already set
        // when the later raycasts in the same Update test it.
        detonateuractioner = true;
        yield return new WaitForSeconds(tmpdetonation);
        BOOM();
        // The self-hit of 100000 comes after the blast is spawned, so the explosion exists before
        // the zombie dies.
        GetComponent<Zombie_Stats>().Applydommage(100000);
    }
}
