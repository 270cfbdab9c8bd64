/*
 * Holds a mob's health and handles its death. Applydommage plays a sound and subtracts damage. At
 * zero or below it lowers the board's monster count, grants XP, spawns loot, may drop one item and
 * may poison the player if the Zombie_IA was in attack range; it then hides the mob and destroys
 * it 0.25 s later. ApplydommageSansLoot kills the mob without XP, sound or poison, and destroys
 * the spawned objects at once. A mob that survives a hit gets the Player as its target if it had
 * none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Les zombie du jeu
/// </summary>
public class Zombie_Stats : MonoBehaviour {

    [Header("Equilibrage (stats au debut de la partie)")]
    public int xpmax = 10;

    [Header("Equilibrage (stats au debut de la partie)")]
    public int xpmini = 5;


    public int ZoneEvolutionXp = 5;
    public float VieEnplus = 5.0f;
    public int XpMaxEnPlus = 1;
    public int XpMinEnPlus = 1;
    /// <summary>
    /// A fraction from 0 to 1. The player's ResistanceEmpoisonement is subtracted from it, so 0.25
    /// - 0.1 gives a 0.15 chance.
    /// </summary>
    public float pourcentageChanceEmp = 0.25f;
    public Image barre_vie;
    public Text vie_txt;
    protected Player_stats player_stats;
    public float vie_max;
    public float vie;
    public GameObject loot;
    public GameObject lootItem;
    protected BoardCreator dj;
    // Use this for initialization
    protected virtual void Start () {
        player_stats = GameObject.Find("Player").GetComponent<Player_stats>();
        dj = GameObject.Find("GameManager").GetComponent<BoardCreator>();
        vie = vie_max;
    }

    /// <summary>
    /// appliquer les degatss
    /// </summary>
    /// <param name="dommage"></param>
    public void ApplydommageSansLoot(float dommage)
    {
        
        vie -= dommage;
        if (vie <= 0)
        {
            dj.Nbmonstre--;
            // pour detruire le monstre on veut pas le loot
            Destroy(Instantiate(loot, transform.position, Quaternion.identity));
            // One roll is shared by all entries. Every entry whose chance is at least the roll
            // qualifies, and one of them is picked uniformly. A roll of 0.3 with chances 0.5, 0.2
            // and 0.8 leaves the first and third, each picked half the time, so an item drops as
            // often as the highest chance.
            float drop = Random.Range(0f, 1f);
            List<ItemDropable> items = new List<ItemDropable>();
            for (int i = 0; i < item_dropables.Count; i++)
            {
                if (drop <= item_dropables[i].chance_poucentage)
                {
                    items.Add(item_dropables[i]);
                }
            }
            if (items.Count != 0)
            {
                GameObject objetloot = Instantiate(lootItem, this.transform.position, Quaternion.identity);
                ItemAsset item = items[Random.Range(0, items.Count)].item;
                objetloot.GetComponent<lootItem>().changersprite(item.spr, item);
                Destroy(objetloot);
            }
            Destroy(this.gameObject);
        }
        else
        {
            if (GetComponent<Zombie_IA>().leplayer() == null)
            {
                // A mob hit while it had no target starts chasing the object named Player.
                GetComponent<Zombie_IA>().setleplayer(GameObject.Find("Player"));
            }
            GetComponent<SpriteRenderer>().flipX = GetComponent<Zombie_IA>().leplayer().GetComponent<SpriteRenderer>().flipX;

        }
    }

    /// <summary>
    /// appliquer les degatss
    /// </summary>
    /// <param name="dommage"></param>
    public virtual void Applydommage(float dommage)
    {
        GetComponent<AudioSource>().Play();
        vie -= dommage;
        if(vie <= 0)
        {
            dj.Nbmonstre--;
            // Random.Range with ints excludes the upper bound, so the default XP reward is 5 to 9.
            player_stats.donnerXp(Random.Range(xpmini, xpmax));
            Instantiate(loot, transform.position, Quaternion.identity);
            float drop = Random.Range(0f, 1f);
            List<ItemDropable> items = new List<ItemDropable>();
            for(int i = 0; i < item_dropables.Count; i++)
            {
                if (drop <= item_dropables[i].chance_poucentage)
                {
                    items.Add(item_dropables[i]);
                }
            }
            if (items.Count != 0)
            {
                GameObject objetloot = Instantiate(lootItem, this.transform.position, Quaternion.identity);
                ItemAsset item = items[Random.Range(0, items.Count)].item;
                objetloot.GetComponent<lootItem>().changersprite(item.spr, item);
            }
            if (GetComponent<Zombie_IA>().positionatk)
            {
                float chance = pourcentageChanceEmp - GameObject.Find("Player").GetComponent<Player_stats>().ResistanceEmpoisonement;
                if (Random.Range(0.0f, 1.0f) <= chance)
                {
                    GameObject.Find("Player").GetComponent<Player_stats>().empoisonne();
                }
            }
            // The transparent sprite, the inactive child 1 and the disabled BoxCollider2D leave
            // the mob invisible and without collisions until detruire destroys it.
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            this.transform.GetChild(1).gameObject.SetActive(false);
            GetComponent<BoxCollider2D>().enabled = false;
            try
            {
                // GameObject.Find returns null when no AchievementEngine is in the scene. The
                // resulting exception is caught and ignored.
                GameObject.Find("AchievementEngine").GetComponent<AchievementEngine>().MettreAjourSucces(T.KillMonster);
            }
            catch
            {
            }
            StartCoroutine(detruire());
        }
        else
        {
            if (GetComponent<Zombie_IA>().leplayer() == null)
            {
                GetComponent<Zombie_IA>().setleplayer(GameObject.Find("Player"));
            }
            // Copies the player's flipX so the mob turns the same way as the player.
            GetComponent<SpriteRenderer>().flipX = GetComponent<Zombie_IA>().leplayer().GetComponent<SpriteRenderer>().flipX;

        }
    }

    


    // Update is called once per frame
    void Update () {
        // Reset every frame, so any layer set elsewhere, such as by ChampsVision's trigger, lasts
        // only until this runs.
        this.gameObject.layer = 12;
        vie_txt.text = vie.ToString("F0")+ "/" + vie_max.ToString("F0");
        if(vie < 0)
        {
            vie = 0;
        }
        barre_vie.fillAmount = vie / vie_max;
        // The bar's parent is shown only while health is below max. For example, 8/10 gives 0.8
        // and shows it.
        if (barre_vie.fillAmount != 1)
        {
            barre_vie.gameObject.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            barre_vie.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// temps de l'animation
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator detruire()
    {
        // After death the mob stays hidden but still exists for 0.25 s, then it is destroyed.
        yield return new WaitForSeconds(0.25f);
        Destroy(this.gameObject);

    }

    /// <summary>
    /// Serializable so item_dropables can be filled in the Inspector. chance_poucentage is compared
    /// to a roll from 0 to 1, so 0.25 means a 25% chance.
    /// </summary>
    [System.Serializable]
    public struct ItemDropable{
        public ItemAsset item;
        public float chance_poucentage;
    }
    public List<ItemDropable> item_dropables;
}
