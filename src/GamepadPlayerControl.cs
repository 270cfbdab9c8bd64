using UnityEngine;

/// <summary>
/// Gamepad counterpart of playerControl: reads the same fields from the playerControl on this
/// object and only acts while BoardCreator.Gc is gamepad.
/// </summary>
public class GamepadPlayerControl : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between two item uses on the right trigger; tempsutilisation holds the time of the
    /// last use.
    /// </summary>
    private float vitesseutilisats=0.2f;
    float temps;
    float tempsutilisation;
    /// <summary>
    /// Seconds required between two melee swings; Start replaces it with the equipped weapon's own
    /// value when one is equipped.
    /// </summary>
    public float vitesseatk=0.279f;
    bool atk=false;
    // Start is called before the first frame update
    void Start()
    {
        //la vitesse d'attaque est différente selon l'arme alors cette ligne change la vitesse d'attaque selon l'arme avec laquelle on commence
        if(GetComponent<playerControl>().Ps.equipementjoueur.cac!=null)
        {
            // Read once at start, so changing weapons later does not update this delay.
            vitesseatk = GetComponent<playerControl>().Ps.equipementjoueur.cac.vitesseatk;
        }
        
        // Both timers start at the current time, so the first swing and the first item use must
        // wait one full delay after spawn.
        temps = Time.time;
        tempsutilisation = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(BoardCreator.Gc==BoardCreator.GameControl.gamepad)
        {
                // The inventory toggle is checked before the game-state test, so it still works
                // while the inventory is open and the state is craft_inventaire, but not in pause.
                if (Input.GetButtonDown("inventaire") && BoardCreator.GT != BoardCreator.Gamestatut.pause)
                {
                    GetComponent<playerControl>().invenoty_UI.SetActive(!GetComponent<playerControl>().invenoty_UI.activeSelf);
                    GetComponent<playerControl>().invenoty_UI.GetComponentInChildren<Inventaire_Item>().updateinventaire();
                    // The game stays paused while either the inventory or the craft window is
                    // open; only when both are closed does it go back to encours.
                    if (GetComponent<playerControl>().invenoty_UI.activeSelf || GetComponent<playerControl>().UICrafttest.activeSelf)
                    {
                        BoardCreator.GT = BoardCreator.Gamestatut.craft_inventaire;
                    }
                    else
                    {
                        BoardCreator.GT = BoardCreator.Gamestatut.encours;
                    }
                }
            


            // Movement, facing, items and attacks all stop while a menu has the game in another
            // state.
            if (BoardCreator.GT==BoardCreator.Gamestatut.encours)
            {
                // déplacement du sprite en fonction du meilleur axe du stick
                if (Input.GetAxis("Sens") < 0)
                {
                    // Zero on the "Sens" axis changes nothing, so the sprite keeps its last facing
                    // when the stick is released.
                    GetComponent<SpriteRenderer>().flipX = true;
                    GetComponent<playerControl>().droite = false;
                }
                else if (Input.GetAxis("Sens") > 0)
                {
                    GetComponent<SpriteRenderer>().flipX = false;
                    GetComponent<playerControl>().droite = true;
                }

                // A dead player can still turn around but can no longer use items or attack.
                if(GetComponent<playerControl>().Ps.Etatplayer()!= Player_stats.PlayerStat.mort)
                {
                    //soigner
                    if (Input.GetAxis("X360_Triggers")==1 && GetComponent<playerControl>().inv.Getnbobjet(GetComponent<playerControl>().inv.getpos()) != 0 && Time.time - tempsutilisation > vitesseutilisats)
                    {
                        tempsutilisation = Time.time;
                        int pos = GetComponent<playerControl>().inv.getpos();
                        //med
                        if (pos == 0 && GetComponent<playerControl>().Ps.estblesse())
                        {
                            GetComponent<playerControl>().Ps.soin();

                            // The item is used up only when it has an effect; a medkit at full
                            // health, or an antidote when not poisoned, stays in the inventory.
                            GetComponent<playerControl>().inv.setinventaire(pos, -1);
                        }
                        //couteau
                        if (pos == 1 && GetComponent<playerControl>().inv.peutetreutiliser[1])
                        {
                            StartCoroutine(GetComponent<playerControl>().inv.ChargerArme(1, 2));
                            // The projectile prefabs travel along their rotated axis: -90 degrees
                            // sends them right and +90 sends them left, unlike the 0/-180 used for
                            // arrows.
                            int rotation = -90;
                            if (!GetComponent<playerControl>().droite)
                                rotation = 90;
                            // le prefab du Couteau s'instancie au niveau du player qui le lance
                            Instantiate(GetComponent<playerControl>().leCouteau, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.Euler(0, 0, rotation));
                            //on enlève un couteau a l'inventaire
                            GetComponent<playerControl>().inv.setinventaire(1, -1);


                        }
                        //antidote
                        if (pos == 2 && GetComponent<playerControl>().Ps.estempoisonne())
                        {
                            GetComponent<playerControl>().Ps.guerir();

                            GetComponent<playerControl>().inv.setinventaire(pos, -1);


                        }
                        //Fusil
                        if (pos == 3 && GetComponent<playerControl>().inv.peutetreutiliser[3])
                        {
                            // ChargerArme seems to take a slot and a delay, and the
                            // peutetreutiliser check above keeps the slot unusable until it
                            // finishes.
                            StartCoroutine(GetComponent<playerControl>().inv.ChargerArme(3, 6));

                            GetComponent<playerControl>().SM.tirerarme();
                            // Dans quel direction tirer
                            int direction = -90;
                            if (!GetComponent<playerControl>().droite)
                                direction = 90;
                            // le prefab est instancie cote du joueur qui le lance
                            Instantiate(GetComponent<playerControl>().bullet, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.Euler(0, 0, direction));
                            //on enleve une balle de l'inventaire
                            GetComponent<playerControl>().inv.setinventaire(pos, -1);

                        }


                    }

                    //Attaque
                    if (Input.GetAxis("X360_Triggers") == -1 && !atk && Time.time - temps > vitesseatk)
                    {
                        temps = Time.time;
                        GetComponent<Animator>().Play("atk");
                        atk = true;
                        //ON attaque dans la direction ou le joueur regarde, si l'entité touchée a un tag "Mob" on applique les degats

                        RaycastHit2D hit;

                        // Facing comes from flipX here, not from droite; both are set together, so
                        // they match.
                        int direction = 1;
                        float positionx = 0.7f;

                        if (GetComponent<SpriteRenderer>().flipX == true)
                        {
                            direction = -1;
                            positionx = -0.7f;
                        }

                        // The ray starts 0.7 units in front of the player so it does not hit the
                        // player's own collider.
                        hit = Physics2D.Raycast(this.transform.position + new Vector3(positionx, 0, 0), new Vector2(direction, 0), GetComponent<playerControl>().distance, GetComponent<playerControl>().test.value);
                        // Debug only; this line is 2 units long and is not the ray actually cast.
                        Debug.DrawLine(this.transform.position + new Vector3(positionx, 0, 0), this.transform.position + new Vector3(direction, 0, 0) * 2);

                        if (hit && hit.transform.gameObject.tag == "Mob" && GetComponent<playerControl>().Ps.equipementjoueur.cac != null)
                        {
                            // The int Range overload excludes its maximum, so the +1 makes
                            // degatsMax reachable, e.g. min 3 and max 5 gives 3, 4 or 5.
                            float degats_a_appliquer = Random.Range((int)GetComponent<playerControl>().Ps.equipementjoueur.cac.degatsMin, (int)GetComponent<playerControl>().Ps.equipementjoueur.cac.degatsMax + 1);
                            hit.transform.gameObject.GetComponent<Zombie_Stats>().Applydommage(degats_a_appliquer);
                        }
                    }
                    //Si le joueur fini son animation d'attaque alors on remet atk a false pour permettre d'attaquer à nouveau
                    if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle") && atk)
                    {
                        atk = false;
                    }
                }
                
            }











        }

    }

}
