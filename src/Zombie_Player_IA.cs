/*
 * Drives a mob that carries loot counts. It walks toward its target until within distanceAtk, then
 * hits it directly for degatsatk once a second with a chance to poison, and without any facing
 * check. ajouterloot sets the loot, a zone number and the damage, or creer copies them from
 * another instance. donnerLoot hands the four counts to the target's inventory. Targets are picked
 * up by 1-unit raycasts, and each hit also copies the player's facing.
 */
using UnityEngine;

/// <summary>
/// Les iA des zombie qui attaque les joueurs
/// </summary>
public class Zombie_Player_IA : MonoBehaviour {

    public float distanceAtk = 1f;
    GameObject player;
    public float vitesse = 1.0f;
    /// <summary>
    /// Fixed one-second attack interval. temps starts at 0, so the first hit can land as soon as
    /// the mob is in range.
    /// </summary>
    private float vitessatk = 1.0f;
    private int nbsoins;
    private int nbcouteau;
    private int nbantidote;
    private int nbarmes;
    private int zoneDeMort;
    private float degatsatk;
    private float temps;
    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// Uses the current target's Player_stats. Slots 0 to 3 receive nbsoins, nbcouteau, nbantidote
    /// and nbarmes, in that order.
    /// </summary>
    public void donnerLoot()
    {
        inventaire inv = player.GetComponent<Player_stats>().inv;
        inv.setinventaire(0, nbsoins);
        inv.setinventaire(1, nbcouteau);
        inv.setinventaire(2, nbantidote);
        inv.setinventaire(3, nbarmes);
    }

    /// <summary>
    /// recopie
    /// </summary>
    /// <param name="zpia"></param>
    public void creer(Zombie_Player_IA zpia)
    {
        // Copies the loot counts and damage but not zoneDeMort, and sets distanceAtk to 1 rather
        // than copying it.
        nbantidote = zpia.nbantidote;
        nbarmes = zpia.nbarmes;
        nbcouteau = zpia.nbcouteau;
        nbsoins = zpia.nbsoins;
        degatsatk = zpia.degatsatk;
        distanceAtk = 1f;
    }

    public int zone()
    {
        return zoneDeMort;
    }

    public void setleplayer(GameObject leplayer)
    {
        player = leplayer;
    }

    public GameObject leplayer()
    {
        return player;
    }

    public void ajouterloot(int Pnbsoin,int Pnbcouteau,int Pnbantidote,int Pnbarmes,int pzonemort,float Pdegatsatk)
    {
        nbsoins = Pnbsoin;
        nbcouteau = Pnbcouteau;
        nbantidote = Pnbantidote;
        nbarmes = Pnbarmes;
        zoneDeMort = pzonemort;
        degatsatk = Pdegatsatk;
    }

    // Update is called once per frame
    void Update()
    {
        //suivre le player
        if (player != null && Vector3.Distance(player.transform.position, this.transform.position) > distanceAtk)
        {
            float step = vitesse * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
        }
        else
        {
            if (player != null)
            {
                if (Time.time - temps >= vitessatk)
                {
                    temps = Time.time;
                    player.GetComponent<Player_stats>().subirDegats(degatsatk);
                    //si il a une chance dempoisonner le player
                    if (Random.Range(0, 100) == 0)
                    {
                        player.GetComponent<Player_stats>().empoisonne();
                    }
                }
            }

        }

        /***********gestion viseur************/
        int multipl = 1;
        // Targeting runs every frame with no health check. flipX false casts left and true casts
        // right.
        if (!GetComponent<SpriteRenderer>().flipX)
            multipl = -1;
        /*****************debut raycasa*****************/
        //horizontal

        RaycastHit2D ray1 = Physics2D.Raycast(transform.position, new Vector2(multipl, 0), 1.0f, 1);
        // Mask 1 is bit 0, the Default layer, so players on other layers are not seen.
        if (ray1)
        {

            if (ray1.transform.gameObject.tag == "Player")
            {
                player = ray1.transform.gameObject;
                GetComponent<SpriteRenderer>().flipX = ray1.transform.gameObject.GetComponent<SpriteRenderer>().flipX;


            }
        }
        //


        //vertical bas
        multipl = 1;
        RaycastHit2D ray2 = Physics2D.Raycast(transform.position, new Vector2(0, multipl), 1.0f, 1);
        if (ray2)
        {

            if (ray2.transform.gameObject.tag == "Player")
            {
                player = ray2.transform.gameObject;
                GetComponent<SpriteRenderer>().flipX = ray2.transform.gameObject.GetComponent<SpriteRenderer>().flipX;


            }
        }

        //vertical haut
        multipl = -1;
        RaycastHit2D ray3 = Physics2D.Raycast(transform.position, new Vector2(0, multipl), 1.0f, 1);
        if (ray3)
        {

            if (ray3.transform.gameObject.tag == "Player")
            {
                player = ray3.transform.gameObject;
                GetComponent<SpriteRenderer>().flipX = ray3.transform.gameObject.GetComponent<SpriteRenderer>().flipX;


            }
        }

        //fin raycasa
    }
}
