/*
 * Handles a dog zombie's health on top of Zombie_Stats. Each frame it refreshes the health text
 * and bar, and shows the bar only while health is below maximum. Applydommage subtracts damage. At
 * zero or less it plays the death animation, decrements dj.Nbmonstre, grants XP, spawns loot and
 * maybe one random item, may poison the player, disables its collider and destroys itself a second
 * later. A hit it survives makes it target the player and face the player's way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class DogZombie_Stats : Zombie_Stats
{
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.layer = 12;
        vie_txt.text = vie.ToString("F0") + "/" + vie_max.ToString("F0");
        if (vie < 0)
        {
            vie = 0;
        }
        // The fill is health over maximum, so 30 of 120 gives a bar a quarter full.
        barre_vie.fillAmount = vie / vie_max;
        if (barre_vie.fillAmount != 1)
        {
            barre_vie.gameObject.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            barre_vie.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public override void Applydommage(float dommage)
    {
        this.GetComponent<AudioSource>().Play();
        vie -= dommage;
        if (vie <= 0)
        {
            GetComponent<Animator>().Play("die");
            dj.Nbmonstre--;
            player_stats.donnerXp(Random.Range(xpmini, xpmax));
            Instantiate(loot, transform.position, Quaternion.identity);
            // A single roll serves all entries. With a roll of 0.3, entries with chance 0.5 and
            // 0.3 qualify and one with 0.2 does not. One qualifying entry is then picked
            // uniformly.
            float drop = Random.Range(0f, 1f);
            List<ItemDropable> items = new List<ItemDropable>();
            for(int i=0;i< item_dropables.Count; i++)
            {
                if (drop <= item_dropables[i].chance_poucentage)
                {
                    items.Add(item_dropables[i]);
                }
            }
            if (items.Count != 0)
            {
                GameObject objetloot = Instantiate(lootItem, transform.position, Quaternion.identity);
                ItemAsset item = items[Random.Range(0, items.Count)].item;
                objetloot.GetComponent<lootItem>().changersprite(item.spr,item);
            }
            // Poison is only tried when Zombie_IA reports positionatk.
            if (GetComponent<Zombie_IA>().positionatk)
            {
                // The chance is the zombie's percentage minus the player's resistance. For
                // example, 0.4 minus 0.1 gives 0.3, so a roll up to 0.3 poisons.
                float chance = pourcentageChanceEmp - GameObject.Find("Player").GetComponent<Player_stats>().ResistanceEmpoisonement;
                if (Random.Range(0f, 1f) <= chance)
                {
                    GameObject.Find("Player").GetComponent<Player_stats>().empoisonne();
                }
            }
            transform.GetChild(1).gameObject.SetActive(false);
            // No hit lands during the delay below, so the death counts once.
            GetComponent<BoxCollider2D>().enabled = false;
            // A failure to find or update the achievement engine is swallowed, so the death still
            // finishes.
            try { GameObject.Find("AchievementEngine").GetComponent<AchievementEngine>().MettreAjourSucces(T.KillMonster); }
            catch { }
            StartCoroutine(detruire());
        }
        else
        {
            // A hit from an unseen player makes the zombie take the player as its target before it
            // reads the player's facing.
            if (GetComponent<Zombie_IA>().leplayer() == null)
            {
                GetComponent<Zombie_IA>().setleplayer(GameObject.Find("Player"));
            }
            GetComponent<SpriteRenderer>().flipX = GetComponent<Zombie_IA>().leplayer().GetComponent<SpriteRenderer>().flipX;
        }
    }

    protected override IEnumerator detruire()
    {
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }



}
