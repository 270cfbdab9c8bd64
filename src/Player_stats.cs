/*
 * Keeps the player's health, poison state, experience, level and equipment, and redraws the stats
 * UI every frame while the player is alive. Damage goes through subirDegats and healing through
 * soin and soigner; each of these spawns a floating number, and subirDegats calls mort once health
 * reaches zero. Experience enters through donnerXp, which walks the cumulative thresholds in
 * lesniveau and calls lvlUP, and lvlUP appends the next threshold. reinitialiserJoueur resets the
 * stats and the inventory and rebuilds the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Player_stats : MonoBehaviour
{
    public enum PlayerStat
    {
        Bonne_sante = 0, empoisonne = 1, mort = 2
    }

    [System.Serializable]
    public struct Armedistance
    {
        public ArmeDistanceAsset arc;
        public MunitionAsset fleches;
        public int nbfleche;
    }

    [System.Serializable]
    public struct Equipement
    {
        public Piece_Equipement_Asset tete;
        public Piece_Equipement_Asset corps;
        public Piece_Equipement_Asset bottes;
        public Arme_Asset cac;
        public Armedistance carquois;
    }

    //Stats du joueur(ne pas toucher)
    [Header("Etat du joueur")]
    public PlayerStat ps;
    //Stats du joueur(ne pas toucher)
    [Header("Stats du joueur")]
    public float vie_max;
    [Header("Stats du joueur")]
    public float vie;
    [Header("Stats du joueur")]
    public float xp_max;
    [Header("Stats du joueur")]
    public float xp;
    /// <summary>
    /// Smoothed frame time for the fps readout; each afficherUI call moves it 10% of the way toward
    /// that frame's Time.deltaTime.
    /// </summary>
    private float deltatime = 0.0f;
    public Text fps;
    /// <summary>
    /// Set by any damage and cleared only once a heal brings health to vie_max; playerControl
    /// accepts a medkit only while estblesse returns true.
    /// </summary>
    bool estblesser;
    /// <summary>
    /// Cumulative XP thresholds indexed by level: index lvl is where the current level starts and
    /// index lvl+1 is where the next one begins. Start reads index 2, so the list needs at least
    /// three entries.
    /// </summary>
    public List<double> lesniveau;
    /// <summary>
    /// Step used for new thresholds: lvlUP appends this value times the new level, plus the
    /// threshold already stored at that level.
    /// </summary>
    public int XpEnPlusParNiveau=100;
    public float Xp
    {
        get
        {
            return xp;
        }
    }
    public float speed = 1;
    /// <summary>
    /// Added to vie_max on every level up, which also refills health.
    /// </summary>
    public float PtsVieEnplus=5;

    //Les paliers du joueur(ne pas toucher)
    [Header("Les paliers du joueur(ne pas toucher)")]
    [SerializeField]
    public float[] tableaudegats = new float[4];
    /// <summary>
    /// Shown as a percentage with one decimal in the stats panel, e.g. 0.25 is displayed as 25.0%.
    /// </summary>
    [SerializeField]private float resistanceEmpoisonement;

    /// <summary>
    /// Starts at 1 and is reset to 1, so the XP code reads lesniveau from index 1 upward.
    /// </summary>
    int lvl = 1;

    public float ResistanceEmpoisonement
    {
        get
        {
            return resistanceEmpoisonement;
        }
        set
        {
            resistanceEmpoisonement = value;
        }
    }

    public int Lvl
    {
        get
        {
            return lvl;
        }
    }

    /// <summary>
    /// Returns the maximum health, not the current health.
    /// </summary>
    public float Life
    {
        get
        {
            return vie_max;
        }
    }

    //Zone (ne pas toucher)
    [Header("Zone (ne pas toucher)")]
    [Header("UI")]
    public Text area_Text;

    public Image barre_vie;
    public Image barre_xp;

    public Sprite barreempoisonne;
    public Sprite vie_sprite;


    [Header("GameObjects (ne pas toucher)")]
    public GameObject debgatspop;
    public GameObject Ui;
    public GameObject UIdead;

    /// <summary>
    /// Whole second of the last poison tick; Update compares the truncated Time.time against it.
    /// </summary>
    int tempsavant;

    public Text vie_txt;

    public Text xp_txt;

    public Text[] lesstats_txt;


    public BoardCreator dj;

    public inventaire inv;

    public inventaire Inv
    {
        get
        {
            return inv;
        }
        set
        {
            inv = value;
        }
    }

    [SerializeField] Inventaire_Item Inv_item;

    /// <summary>
    /// Only changes the state and the health bar sprite. The damage comes from Update, which deals
    /// 1 point once the truncated time is more than 5 seconds past the last tick, i.e. every 6
    /// whole seconds.
    /// </summary>
    public void empoisonne()
    {
        ps = PlayerStat.empoisonne;
        barre_vie.sprite = barreempoisonne;
    }

    public bool estempoisonne()
    {
        return (ps == PlayerStat.empoisonne);
    }

    public void guerir()
    {
        ps = PlayerStat.Bonne_sante;
        barre_vie.sprite = vie_sprite;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Seeds the poison timer and the two text fields, then points xp_max at the next level's
        // threshold, lesniveau[lvl+1].
        tempsavant = (int)Time.time;
        vie_txt.text = vie.ToString("F0") + "/" + vie_max.ToString("F0");
        xp_txt.text = xp.ToString() + "/" + xp_max.ToString();
        xp_max = (float)lesniveau[lvl+1];
    }
    public float[] Tableaudegats
    {
        get => tableaudegats;
        set => tableaudegats = value;
    }

    private bool ajouter;
    /// <summary>
    /// Removes one arrow from both the quiver count and the inventory items. When the count reaches
    /// zero the arrow asset is cleared, and playerControl checks nbfleche before it lets the bow
    /// shoot.
    /// </summary>
    public void Retirerfleches()
    {
        
            equipementjoueur.carquois.nbfleche--;
            
                Inv_item.retirer(equipementjoueur.carquois.fleches,1);

            if (equipementjoueur.carquois.nbfleche == 0)
            {
                equipementjoueur.carquois.fleches = null;
            }
        
       
    }

    public void changerzone()
    {
    }

    public PlayerStat Etatplayer()
    {
        return ps;
    }
    /// <summary>
    /// Marks the player dead and plays the dead animation. From then on Update skips the poison
    /// ticks and UI refresh, and it swaps to the death UI once the animator reaches New State.
    /// </summary>
    void mort()
    {
        if (estempoisonne() && ajouter==false)
        {
            ajouter = true;
        }

        ps = PlayerStat.mort;
        GetComponent<Animator>().Play("dead");
    }

    /// <summary>
    /// Restores level-1 values: health 100/100 and xp 0/100. guerir also puts back the normal
    /// health bar sprite, and replaying idle keeps Update from showing the death screen again.
    /// </summary>
    public void reinitialiserJoueur()
    {
        vie = vie_max = 100;
        lvl = 1;
        xp = 0;
        xp_max = 100;
        xp_txt.text = xp.ToString("0") + "/" + xp_max.ToString("##########");
        inv.vider();
        ps = PlayerStat.Bonne_sante;
        guerir();
        GetComponent<Animator>().Play("idle");
        Ui.SetActive(true);
        UIdead.SetActive(false);
        dj.clearmap();
        dj.generermap();
    }

    /// <summary>
    /// Subtracts damage with no floor, e.g. 3 damage at 2 health leaves -1. The hurt sound plays
    /// only if nothing is already playing, whereas the death sound replaces whatever is playing.
    /// </summary>
    public void subirDegats(float degats)
    {
        vie -= degats;
        GameObject go = Instantiate(debgatspop, transform.position, Quaternion.identity);
        go.GetComponent<Text>().text = "-" + degats.ToString();
        // Parents the popup to the health text's grandparent so it sits in the same UI hierarchy
        // as the health display.
        go.transform.SetParent(vie_txt.gameObject.transform.parent.parent);
        estblesser = true;

        if (GetComponent<AudioSource>().isPlaying == false)
        {
            GetComponent<AudioSource>().clip = GetComponent<playerControl>().lesons[2];
            GetComponent<AudioSource>().Play();
        }
        if (vie <= 0)
        {
            GetComponent<AudioSource>().clip = GetComponent<playerControl>().lesons[3];
            GetComponent<AudioSource>().Play();
            mort();
        }
    }

    public bool estblesse()
    {
        return estblesser;
    }

    /// <summary>
    /// Instant heal of tableaudegats[0], clamped at vie_max. The wounded flag clears only when the
    /// heal reaches the cap: 80 + 25 caps at 100 and clears it, while 50 + 25 leaves 75 and keeps
    /// it set.
    /// </summary>
    public void soin()
    {
        vie += tableaudegats[0];
        GameObject go = Instantiate(debgatspop, transform.position, Quaternion.identity);
        go.GetComponent<Text>().text = "+" + tableaudegats[0].ToString();
        go.GetComponent<Text>().color = new Color(0, 1, 0);
        go.transform.SetParent(vie_txt.gameObject.transform.parent.parent);

        if (vie >= vie_max)
        {
            vie = vie_max;
            estblesser = false;
        }
    }

    /// <summary>
    /// Coroutine that adds one point per frame, looping ceil(tableaudegats[0]) times, e.g. 25
    /// points over 25 frames. The wounded flag clears at the start if the full heal would reach
    /// vie_max, and health is clamped only after the loop.
    /// </summary>
    public IEnumerator soigner()
    {

        GameObject go = Instantiate(debgatspop, transform.position, Quaternion.identity);
        go.GetComponent<Text>().text = "+" + tableaudegats[0].ToString();
        go.GetComponent<Text>().color = new Color(0, 1, 0);
        go.transform.SetParent(vie_txt.gameObject.transform.parent.parent);
        if (vie + tableaudegats[0] >= vie_max)
        {
            estblesser = false;
        }
        for (int i = 0; i < tableaudegats[0]; i++)
        {
            vie++;
            yield return null;

        }
        if (vie >= vie_max)
        {
            vie = vie_max;
            estblesser = false;
        }


    }

    /// <summary>
    /// Raises max health and refills it, then appends a threshold for the new level L equal to
    /// XpEnPlusParNiveau*L + lesniveau[L]. With 100 per level and lesniveau[2]=100, reaching level
    /// 2 appends 300 and sets xp_max to 300.
    /// </summary>
    void lvlUP()
    {
        vie_max += PtsVieEnplus;
        vie = vie_max;
        lvl++;
        lesniveau.Add(XpEnPlusParNiveau*lvl+lesniveau[lvl]);
        if(lvl!=lesniveau.Count-1)
        xp_max = (float)lesniveau[lvl+1];

    }

    /// <summary>
    /// Moves XP in steps against lesniveau[lvl+1]: while the remainder exceeds that value, the
    /// value goes into xp and a level is gained, and the rest is then added. Example with lesniveau
    /// [0,0,100], level 1 and 150 XP: 100 moves in and the level becomes 2 with a threshold of 300,
    /// then 50 is added, ending at 150/300. Once lvl reaches the last index, the text is refreshed
    /// but no XP is added.
    /// </summary>
    public void donnerXp(double lexp)
    {

        if (lvl < lesniveau.Count - 1)
        {
            while (lexp > 0)
            {

                if (lexp > lesniveau[lvl + 1])
                {
                    lexp -= lesniveau[lvl + 1];
                    xp += (float)lesniveau[lvl + 1];
                    lvlUP();
                }
                else
                {
                    xp += (float)lexp;
                    lexp = 0;

                    if (xp >= lesniveau[lvl + 1])
                    {
                        lvlUP();


                    }

                }


            }



            while (xp > xp_max)
            {
                lvlUP();
            }
        }

        xp_txt.text = xp.ToString("0") + "/" + xp_max.ToString("##########");
    }

    /// <summary>
    /// Refreshes every stats label each frame. It needs at least nine entries in lesstats_txt and a
    /// GameObject named lvl in the scene.
    /// </summary>
    void afficherUI()
    {
        //Mise a jour de l'UI.
        lesstats_txt[0].text = "+" + tableaudegats[0].ToString("F0");
        if(equipementjoueur.cac != null)
        lesstats_txt[1].text = equipementjoueur.cac.DegatsMoyen().ToString("F1") + " dm";
        else
            lesstats_txt[1].text = "";

        lesstats_txt[2].text = tableaudegats[1].ToString("F1") + " dm";

        lesstats_txt[3].text = tableaudegats[3].ToString("F1") + " dm";

        lesstats_txt[4].text = dj.poucentageCompleted().ToString("F0") + "%";
        try
        {
            lesstats_txt[5].text = vie.ToString();
            lesstats_txt[6].text = (resistanceEmpoisonement * 100).ToString("F1") + "%";
        }
        catch
        {

        }
        vie_txt.text = vie.ToString("F0") + "/" + vie_max.ToString("F0");
        barre_vie.fillAmount = (vie) / (vie_max);
        

        GameObject.Find("lvl").GetComponent<Text>().text = lvl.ToString();
        // A pattern made only of # prints an empty string for zero, so zero XP uses the "0"
        // format.
        if(xp==0)
            lesstats_txt[7].text = xp.ToString("0") + "/" + xp_max.ToString("##########");
        else
            lesstats_txt[7].text = xp.ToString("##########") + "/" + xp_max.ToString("##########");

        // Fills the XP bar with the share of the current level's span, e.g. xp 150 between
        // thresholds 100 and 300 gives 0.25.
        barre_xp.fillAmount = ((xp - (float)lesniveau[lvl] ) / (xp_max-(float)lesniveau[lvl]));


        

        // Moving average with factor 0.1 keeps the fps readout from jumping each frame; at a
        // steady 0.02 s per frame it settles at 50 fps.
        deltatime += (Time.deltaTime - deltatime) * 0.1f;
        float fps = 1.0f / deltatime;
        this.fps.text = ((int)fps).ToString("F0") + "fps";
        lesstats_txt[8].text = speed.ToString("F1");
    }

    public Equipement equipementjoueur;
    /// <summary>
    /// Poison ticks and UI refreshes run only while the player is alive. After death, the main UI
    /// is replaced by the death UI once the base layer reaches New State.
    /// </summary>
    private void Update()
    {
        if (ps != PlayerStat.mort)
        {
            if (ps == PlayerStat.empoisonne && (int)Time.time - tempsavant > 5)
            {
                subirDegats(1);
                tempsavant = (int)Time.time;
            }

            afficherUI();
        }



        
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State") && ps == PlayerStat.mort)
        {
            Ui.SetActive(false);
            UIdead.SetActive(true);
        }

    }
}
