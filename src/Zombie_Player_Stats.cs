using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Les stats des zombie_Player_IA
/// </summary>
public class Zombie_Player_Stats : MonoBehaviour {

    [Header("Equilibrage (stats au debut de la partie)")]
    public int xpmax = 100;

    [Header("Equilibrage (stats au debut de la partie)")]
    public int xpmini = 50;


    public int ZoneEvolutionXp = 5;
    public int XpMaxEnPlus = 50;
    public int XpMinEnPlus = 50;
    public Image barre_vie;
    public Text vie_txt;
    private Player_stats player_stats;
    public float vie_max;
    public float vie;
    public GameObject loot;
    private BoardCreator dj;
    // Use this for initialization
    void Start () {
        dj = GameObject.Find("GameManager").GetComponent<BoardCreator>();
        player_stats = GameObject.Find("Player").GetComponent<Player_stats>();
        // Integer division adds one step per full ZoneEvolutionXp areas; for example Area 12 with
        // step 5 gives +2×50, so xpmax is 200.
        xpmax += XpMaxEnPlus * (dj.Area / ZoneEvolutionXp);
        xpmini += XpMinEnPlus * (dj.Area / ZoneEvolutionXp);
        vie = vie_max;
    }

    /// <summary>
    /// appliquer les degatss
    /// </summary>
    /// <param name="dommage"></param>
    public void Applydommage(float dommage)
    {
        vie -= dommage;
        if(vie <= 0)
        {
            dj.Nbmonstre--;
            // The int Random.Range excludes xpmax, so XP falls in xpmini..xpmax-1.
            player_stats.donnerXp(Random.Range(xpmini, xpmax));
            Instantiate(loot, transform.position, Quaternion.identity);
            // The IA reads player; damage before death is what sets it, but a zombie killed in one
            // hit with no player set has none.
            GetComponent<Zombie_Player_IA>().donnerLoot();
            Destroy(this.gameObject);
        }
        else
        {
            if (GetComponent<Zombie_Player_IA>().leplayer() == null)
            {
                GetComponent<Zombie_Player_IA>().setleplayer(GameObject.Find("Player"));
            }
            GetComponent<SpriteRenderer>().flipX = GetComponent<Zombie_Player_IA>().leplayer().GetComponent<SpriteRenderer>().flipX;
        }
    }

    /// <summary>
    /// creer le mob avec les variable pas la même methodse
    /// </summary>
    /// <param name="Pvie"></param>
    public void creer(float Pvie)
    {
        // Sets both together so the health bar starts full.
        vie = vie_max = Pvie;
    }

    /// <summary>
    /// creer un mob a linstar d'un autre monstre
    /// </summary>
    /// <param name="zps"></param>
    public void creer(Zombie_Player_Stats zps)
    {
        vie = vie_max = zps.vie_max;
    }

    // Update is called once per frame
    void Update () {
        vie_txt.text = vie.ToString("F0")+"/"+ vie_max.ToString("F0");
        barre_vie.fillAmount = vie / vie_max;
    }


    
}
