/*
 * While alive, this zombie chases the player field whenever the scene's "Player" is within 10
 * units. Within distanceAtk it attacks at most once per vitessatk seconds. Otherwise it drops its
 * target and walks back to where it started. The sprite is flipped to face its horizontal
 * movement.
 */
using UnityEngine;
public class Zombie_Dog_IA : Zombie_IA {
    Vector3 posdepart;
    float x;
    float y;
    protected override void Start() {
        base.Start();
        posdepart = transform.position;



        x = posdepart.x;
    }
    // Update is called once per frame
    void Update() {
        // Compares against last frame's x; a frame with no horizontal movement keeps the previous
        // flip.
        if (transform.position.x > x)
        {
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else if (transform.position.x < x)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
        x = transform.position.x;




        if (GetComponent<Zombie_Stats>().vie > 0)
        {
            if (Vector3.Distance(GameObject.Find("Player").transform.position,transform.position) < 10)
            {
                // Chasing and attacking need the player field, which is set to null below, so
                // within range it does nothing until player is set again.
                if (player != null && Vector3.Distance(player.transform.position, transform.position) > distanceAtk)
                {
                    // Example: with vitesse 3 at 60 fps, the step is 0.05 units per frame, and
                    // MoveTowards never overshoots the target.
                    float step = vitesse * Time.deltaTime;
                    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
                    GetComponent<Animator>().Play("walkSide 0");
                    positionatk = false;
                }
                else
                {
                    if (player != null && Time.time - temps >= vitessatk)
                    {
                        temps = Time.time;
                        GetComponent<Animator>().Play(AnimAtkName);
                        player.GetComponent<Player_stats>().subirDegats(degatsatk);
                    }
                    positionatk = player != null;
                }
            }
            else
            {
                player = null;
                float step = vitesse * Time.deltaTime;
                // The 1-unit margin stops the return walk near the start point and plays idle
                // there.
                if (Vector3.Distance(posdepart, transform.position) > 1)
                {
                    transform.position = Vector3.MoveTowards(transform.position, posdepart, step);
                    GetComponent<Animator>().Play("walkSide 0");
                }
                else
                {
                    GetComponent<Animator>().Play("idle1");
                }



            }
        }
    }
}
