/*
 * Handles mouse-and-keyboard play. When the control mode is mouse, Update toggles the inventory,
 * uses the selected item, charges and fires the bow, swings the melee weapon and turns the sprite
 * toward the cursor. FixedUpdate moves the player in either control mode while the game state is
 * encours. Health, poison, equipment and arrows are read and changed through Player_stats, and
 * item counts and use flags through inventaire. Opening the inventory changes the shared
 * BoardCreator game state, which pauses both actions and movement. GamepadPlayerControl also reads
 * this component's prefabs, ray settings and UI objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerControl : MonoBehaviour
{
    public Rigidbody2D rb;

    /// <summary>
    /// Facing flag taken from the cursor side; it selects the rotation of knives, bullets and
    /// arrows.
    /// </summary>
    public bool droite = true;
    /// <summary>
    /// Clips by index: 0 for the medkit and 1 for the antidote here, 2 for hurt and 3 for death in
    /// Player_stats, so at least four are needed.
    /// </summary>
    public List<AudioClip> lesons = new List<AudioClip>();
    public GameObject leCouteau;

    public GameObject Laballedugun;

    //Vitesse attaque
    public float distance = 0.7f;
    /// <summary>
    /// Layer mask for the melee raycast; only colliders on these layers within distance units can
    /// be hit.
    /// </summary>
    public LayerMask test;
    /// <summary>
    /// Minimum seconds between melee swings; Start replaces it with the equipped weapon's value.
    /// </summary>
    public float vitesseatk = 0.279f;
    /// <summary>
    /// Stays true from a swing until the animator returns to idle, which blocks further swings in
    /// the meantime.
    /// </summary>
    bool atk = false;
    /// <summary>
    /// Cooldown between item uses, checked against tempsutilisation: a click 0.15 s after the last
    /// use is ignored.
    /// </summary>
    private float vitesseutilisats=0.2f;
    public inventaire inv;
    public Player_stats Ps;

    public GameObject bullet;

    public SoundManager SM;
    public Toggle controleron;

    public GameObject invenoty_UI;
    float temps;
    float tempsutilisation;
    public GameObject UICrafttest;

    // le temps ou on a charge l'arc
    private float tempsdechargedelarc;

    // Start is called before the first frame update
    void Start()
    {
        //la vitesse d'attaque est différente selon l'arme alors cette ligne change la vitesse d'attaque selon l'arme avec laquelle on commence
        if (Ps.equipementjoueur.cac!=null)
        {
            vitesseatk = Ps.equipementjoueur.cac.vitesseatk;
        }


        // Both timers begin at Start, so the first swing and the first item use each wait out
        // their cooldown.
        temps = Time.time;
        tempsutilisation = Time.time;




    }
    /// <summary>
    /// Toggles the inventory panel and refreshes its items, then sets the shared state. It is
    /// craft_inventaire while either the inventory or the craft panel is open, and encours
    /// otherwise, which turns actions and movement back on. The tooltip is closed in both cases.
    /// </summary>
    public void openInventory()
    {
        invenoty_UI.SetActive(!invenoty_UI.activeSelf);

        invenoty_UI.GetComponentInChildren<Inventaire_Item>().updateinventaire();

        if (invenoty_UI.activeSelf || UICrafttest.activeSelf)
        {
            BoardCreator.GT = BoardCreator.Gamestatut.craft_inventaire;
        }
        else
        {
            BoardCreator.GT = BoardCreator.Gamestatut.encours;
        }
        tooltipInv.GetComponent<Unitycoding.UIWidgets.Tooltip>().Close();
    }

    [SerializeField] private GameObject arrow;
    public GameObject tooltipInv;
    // Update is called once per frame
    void Update()
    {
        if(BoardCreator.Gc==BoardCreator.GameControl.mouse)
        {
            if (Input.GetKeyDown(KeyCode.I) && BoardCreator.GT != BoardCreator.Gamestatut.chest && BoardCreator.GT != BoardCreator.Gamestatut.InLife && BoardCreator.GT != BoardCreator.Gamestatut.pause)
            {
                openInventory();
            }

            if (BoardCreator.GT == BoardCreator.Gamestatut.encours && Ps.Etatplayer() != Player_stats.PlayerStat.mort)
            {
                //soigner
                if (Input.GetButtonDown("Fire1") && inv.Getnbobjet(inv.getpos()) != 0)
                {
                    if (Time.time - tempsutilisation > vitesseutilisats)
                    {
                        tempsutilisation = Time.time;
                        int pos = inv.getpos();
                        //med
                        if (pos == 0 && Ps.estblesse() && inv.peutetreutiliser[0])
                        {
                            // Medkit: used only when wounded and allowed by peutetreutiliser[0].
                            // The ChargerArme coroutine is started for slot 0 and one medkit is
                            // removed.
                            StartCoroutine(inv.ChargerArme(0, 1f));

                            // soigner adds health one point per frame, so the heal arrives over
                            // several frames.
                            StartCoroutine(Ps.soigner());
                            inv.setinventaire(pos, -1);
                            if (GetComponent<AudioSource>().isPlaying == false)
                            {
                                GetComponent<AudioSource>().clip = lesons[0];
                                GetComponent<AudioSource>().Play();
                            }
                        }
                        //couteau
                        if (pos == 1 && inv.peutetreutiliser[1])
                        {
                            // The knife spawns at the player with a Z rotation of -90 when facing
                            // right or 90 when facing left, and one knife is removed.
                            StartCoroutine(inv.ChargerArme(1, 2));

                            int rotation = -90;
                            if (!droite)
                                rotation = 90;
                            // le prefab du Couteau s'instancie au niveau du player qui le lance
                            Instantiate(leCouteau, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.Euler(0, 0, rotation));
                            //on enlève un couteau a l'inventaire
                            inv.setinventaire(1, -1);
                        }
                        //antidote
                        if (pos == 2 && Ps.estempoisonne())
                        {
                            // The antidote is consumed only while poisoned; guerir also restores
                            // the normal health bar sprite.
                            Ps.guerir();
                            inv.setinventaire(pos, -1);
                            if (GetComponent<AudioSource>().isPlaying == false)
                            {
                                GetComponent<AudioSource>().clip = lesons[1];
                                GetComponent<AudioSource>().Play();
                            }
                        }
                        //Fusil
                        if (pos == 3 && inv.peutetreutiliser[3])
                        {
                            
                            // Rifle: starts ChargerArme for slot 3, calls SM.tirerarme and spawns
                            // a bullet rotated the same way as the knife.
                            StartCoroutine(inv.ChargerArme(3, 6));

                            SM.tirerarme();
                            // Dans quel direction tirer
                            int direction = -90;
                            if (!droite)
                                direction = 90;
                            // le prefab est instancie cote du joueur qui le lance
                            Instantiate(bullet, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.Euler(0, 0, direction));
                            //on enleve une balle de l'inventaire
                            inv.setinventaire(pos, -1);
                        }
                    }
                }

                //Arc
                if (Input.GetButtonDown("Fire2") && Ps.equipementjoueur.carquois.arc != null && Ps.equipementjoueur.carquois.nbfleche != 0)
                {
                    // Charging starts when Fire2 is pressed; the same press also reaches the melee
                    // branch below.
                    tempsdechargedelarc = Time.time;
                }

                if (Input.GetButtonUp("Fire2") && Ps.equipementjoueur.carquois.arc != null && Ps.equipementjoueur.carquois.nbfleche != 0)
                {
                    // Charge time is how long Fire2 was held. A release at 1 s or less shoots
                    // nothing, and the charge is capped at 5 s. Range and damage scale with
                    // charge/5: at 2.5 s, bow distance 10 gives range 5, and bow damage 8 plus
                    // arrow damage 4 gives 6.
                    float tempsdechargearmement = Time.time - tempsdechargedelarc;
                    if (tempsdechargearmement > 1)
                    {
                        if (tempsdechargearmement > 5)
                        {
                            tempsdechargearmement = 5;
                        }
                        print("Temps de charge: " + tempsdechargearmement);
                        print("Distance: " + (tempsdechargearmement / 5 * Ps.equipementjoueur.carquois.arc.distance));

                        // Arrows use a Z rotation of 0 to the right and -180 to the left, while
                        // knives and bullets use ±90.
                        int direction = 0;
                        
                        if (droite == false)
                            direction = -180;

                        GameObject newgo = Instantiate(arrow, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.Euler(0, 0, direction));
                        newgo.GetComponent<Arrow>().distance = tempsdechargearmement / 5 * Ps.equipementjoueur.carquois.arc.distance;
                        newgo.GetComponent<Arrow>().dgs = tempsdechargearmement / 5 * (Ps.equipementjoueur.carquois.arc.degats + Ps.equipementjoueur.carquois.fleches.degats);
                        // Retirerfleches lowers the quiver count and clears the arrow asset at
                        // zero, so the nbfleche checks above block further shots.
                        Ps.Retirerfleches();
                    }
                }


                //Attaque
                if (Input.GetButtonDown("Fire2") && !atk && Time.time - temps > vitesseatk)
                {

                    // Without a melee weapon there is no swing, no animation and no cooldown
                    // reset.
                    if (Ps.equipementjoueur.cac != null)
                    {
                        temps = Time.time;
                        GetComponent<Animator>().Play("atk");
                        atk = true;
                        //ON attaque dans la direction ou le joueur regarde, si l'entité touchée a un tag "Mob" on applique les degats

                        RaycastHit2D hit;

                        // The ray starts 0.7 units out on the facing side and runs distance units
                        // along X.
                        int direction = 1;
                        float positionx = 0.7f;

                        if (GetComponent<SpriteRenderer>().flipX == true)
                        {
                            direction = -1;
                            positionx = -0.7f;
                        }

                        hit = Physics2D.Raycast(this.transform.position + new Vector3(positionx, 0, 0), new Vector2(direction, 0), distance, test.value);
                        Debug.DrawLine(this.transform.position + new Vector3(positionx, 0, 0), this.transform.position + new Vector3(direction, 0, 0) * 2);

                        // Only objects tagged Mob take damage, and they must carry Zombie_Stats.
                        if (hit && hit.transform.gameObject.tag == "Mob")
                        {
                            // Integer Random.Range excludes its maximum, hence the +1: degatsMin 3
                            // and degatsMax 5 give 3, 4 or 5. Fractional bounds are truncated
                            // first.
                            float degats_a_appliquer = Random.Range((int)Ps.equipementjoueur.cac.degatsMin, (int)Ps.equipementjoueur.cac.degatsMax + 1);
                            hit.transform.gameObject.GetComponent<Zombie_Stats>().Applydommage(degats_a_appliquer);
                        }
                    }
                }
                //Si le joueur fini son animation d'attaque alors on remet atk a false pour permettre d'attaquer à nouveau
                if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle") && atk)
                {
                    atk = false;
                }

                // déplacement du sprite en fonction de la position du curseur
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > this.transform.position.x)
                {
                    GetComponent<SpriteRenderer>().flipX = false;
                    droite = true;
                }
                else
                {
                    GetComponent<SpriteRenderer>().flipX = true;
                    droite = false;
                }

            }
        }
    }

    /// <summary>
    /// Moves with Translate instead of physics forces, at speed*5 units per second on each axis.
    /// For example, speed 1 with full right input moves 5 units per second, and this runs only
    /// while the state is encours.
    /// </summary>
    private void FixedUpdate()
    {
        if (BoardCreator.GT == BoardCreator.Gamestatut.encours)
        {
            //mouvement clavier*Time.deltaTime*speed
            float vertical = Input.GetAxis("Vertical");
            float horizon = Input.GetAxis("Horizontal");

            rb.transform.Translate(new Vector3(horizon * GetComponent<Player_stats>().speed * 5 * Time.deltaTime, vertical * GetComponent<Player_stats>().speed * 5 * Time.deltaTime, 0));

        }



    }
}
