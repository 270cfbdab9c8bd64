/*
 * Drives a basic mob. While its Zombie_Stats health is above zero, it walks toward its target
 * until it is within distanceAtk, then tries an attack every vitessatk seconds. Targets come from
 * setleplayer or from three short raycasts that pick up any object tagged Player on the test mask:
 * one on the facing side, one along +y and one along -y. An attack waits one second, plays
 * AnimAtkName and deals degatsatk only if cantakedommage still sees the player in front.
 * positionatk tells Zombie_Stats whether the mob was in attack range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// IA des mob
/// </summary>
public class Zombie_IA : MonoBehaviour {

    [Header("Equilibrage (stats au debut de la partie)")]
    public float degatsatk= 1.0f;

    protected GameObject player;
    /// <summary>
    /// Units per second passed to MoveTowards. With 1 at 60 frames a second, the mob moves about
    /// 0.017 units per frame and never overshoots the player.
    /// </summary>
    public float vitesse = 1.0f;
    /// <summary>
    /// Minimum seconds between attack attempts, measured from temps. The damage itself lands one
    /// second after each attempt.
    /// </summary>
    public float vitessatk = 1.0f;
    public float distanceAtk;
    protected List<Vector3> waypoint = new List<Vector3>();
    public LayerMask test;
    public float AttaqueEnPlusParEvolution = 0.5f;
    public bool positionatk = false;
    [SerializeField]
    protected string AnimAtkName;
    protected BoardCreator game;
    /// <summary>
    /// Time of the last attack attempt. Start sets it, so the first attempt comes at least
    /// vitessatk seconds after spawn.
    /// </summary>
    protected float temps;
    // Use this for initialization
    protected virtual void Start () {
        temps = Time.time;
        game = GameObject.Find("GameManager").GetComponent<BoardCreator>();
    }

    public void setleplayer(GameObject leplayer)
    {
        player = leplayer;
    }

    public GameObject leplayer()
    {
        return player;
    }

    protected Vector3 currentwaypoint;
    void Update () {
        //prendre la position comme waypoint
        if (player != null)
        {
            if (waypoint.Count > 0)
            {
                // Only the first recorded position is compared, so a new entry is added every
                // frame the player is away from that spot.
                if (waypoint[0] != player.transform.position)
                {
                    waypoint.Add(player.transform.position);
                }
            }
            else
            {
                waypoint.Add(player.transform.position);
            }
        }
        //suivre le player
        if (GetComponent<Zombie_Stats>().vie > 0)
        {
            if (player != null && Vector3.Distance(player.transform.position, this.transform.position) > distanceAtk)
            {
                float step = vitesse * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
                positionatk = false;
            }
            else
            {
                if (player != null)
                {
                    // temps is reset even when cantakedommage fails, so a missed attempt also
                    // waits a full vitessatk.
                    if (Time.time - temps >= vitessatk)
                    {
                        temps = Time.time;
                        if (cantakedommage())
                            StartCoroutine(attack());
                    }
                }
                positionatk = player != null;
            }

            /******************mise a jour du mob*****************/
            int multipl = 1;
            // flipX false faces left (-1) and true faces right (+1). The horizontal rays use this
            // sign.
            if (!GetComponent<SpriteRenderer>().flipX)
                multipl = -1;
            /*****************debut raycasa*****************/
            //horizontal

            RaycastHit2D ray1 = Physics2D.Raycast(transform.position, new Vector2(multipl, 0), 1.0f, test);
            // A raycast stops at the first collider on the test mask, so another object in between
            // hides the player.
            if (ray1)
            {

                if (ray1.transform.gameObject.tag == "Player")
                {
                    player = ray1.transform.gameObject;


                }
            }
            //


            //vertical bas
            multipl = 1;
            RaycastHit2D ray2 = Physics2D.Raycast(transform.position, new Vector2(0, multipl), 2.0f, test);
            if (ray2)
            {

                if (ray2.transform.gameObject.tag == "Player")
                {
                    player = ray2.transform.gameObject;
                    // A vertical hit also copies the player's flipX, so the mob turns the same way
                    // as the player. A horizontal hit only sets the target.
                    GetComponent<SpriteRenderer>().flipX = ray2.transform.gameObject.GetComponent<SpriteRenderer>().flipX;


                }
            }

            //vertical haut
            multipl = -1;
            RaycastHit2D ray3 = Physics2D.Raycast(transform.position, new Vector2(0, multipl), 2.0f, test);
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

        //fin mise a jour mob


    }

    /// <summary>
    /// verifie si le monstre touche le player
    /// </summary>
    /// <returns></returns>
    protected bool cantakedommage()
    {
        // Casts the same 1-unit facing ray as Update. It returns true only if the first hit on the
        // test mask is tagged Player, and false on no hit or any other object.
        bool used = false;
        int multipl = 1;
        if (!GetComponent<SpriteRenderer>().flipX)
            multipl = -1;
        RaycastHit2D ray1 = Physics2D.Raycast(transform.position, new Vector2(multipl, 0), 1.0f, test);
        if (ray1)
        {

            if (ray1.transform.gameObject.tag == "Player")
            {
                used = true;

            }
        }
        return used;
    }

    /// <summary>
    /// recommence une nouvelle attaque
    /// </summary>
    protected IEnumerator attack() {
        // Damage is checked again after the one-second wind-up, so a player who has left the
        // facing ray takes none.
        yield return new WaitForSeconds(1.0f);
        GetComponent<Animator>().Play(AnimAtkName);
        if(cantakedommage())
            player.GetComponent<Player_stats>().subirDegats(degatsatk);
    }

   
    private void OnCollisionEnter2D(Collision2D collision)
    {
            
        
    }
}
