/*
 * Random consumable pickup. On Start it rolls one of four kinds, weighted by the current
 * BoardCreator.Area, sets that kind's sprite and keeps its index in pos. If the roll selects
 * nothing, it schedules its own destruction. When the Player touches it, one unit is added at pos
 * to the inventaire on the object named soin and that slot blinks. The pickup then hides and is
 * destroyed after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Objet : MonoBehaviour
{
    //Type d'objet
    public enum obj { soin = 0, couteau = 1, antidote = 2, pistolet = 3 };
    public Objet.obj objet;
    private BoardCreator dj;

    //Sprite de l'objet assigné dans unity
    public Sprite[] lesprites;
    public int chanceSoinDebut = 50;
    public int chanceCouteauDebut = 10;
    public int ChanceAntidoteDebut = 5;
    public int ChancePistoletDebut = 1;
    private List<int> lesobjets;
    private int pos;
    void Start()
    {
        StartCoroutine(DesactiverRB());
        
        this.gameObject.transform.SetParent(GameObject.Find("BoardHolder").transform);
        dj = GameObject.Find("GameManager").GetComponent<BoardCreator>();

        
        // Chances shift with Area. Healing falls by one per area, down to 25, and the other three
        // rise by Area/5 (integer division), up to 25. With Area 10 this gives soin 40, couteau
        // 12, antidote 7 and pistolet 3.
        chanceSoinDebut -= dj.Area;
        if (chanceSoinDebut < 25)
        {
            chanceSoinDebut = 25;
        }
        chanceCouteauDebut += dj.Area/5;
        if (chanceCouteauDebut > 25)
        {
            chanceCouteauDebut = 25;
        }
        ChanceAntidoteDebut += dj.Area / 5;
        if (ChanceAntidoteDebut > 25)
        {
            ChanceAntidoteDebut = 25;
        }
        ChancePistoletDebut += dj.Area / 5;
        if (ChancePistoletDebut > 25)
        {
            ChancePistoletDebut = 25;
        }



        lesobjets = new List<int>();
        // grosChance runs from 1 to 99, and each kind whose chance reaches 100 minus the roll is
        // added to the list. With Area 10 the thresholds are 60, 88, 93 and 97, so a roll of 95
        // gives [0, 1, 2] and a roll below 60 gives nothing.
        int grosChance = UnityEngine.Random.Range(1, 100);
        if (grosChance >= 100 - chanceSoinDebut)
        {
            lesobjets.Add(0);
        }
        if (grosChance >= 100 - chanceCouteauDebut)
        {
            lesobjets.Add(1);
        }
        if (grosChance >= 100 - ChanceAntidoteDebut)
        {
            lesobjets.Add(2);
        }
        if (grosChance >= 100 - ChancePistoletDebut)
        {
            lesobjets.Add(3);
        }
        if (lesobjets.Count == 0)
        {
            Destroy(this.gameObject);

        }
        // With the default chances, soin ≥ couteau ≥ antidote ≥ pistolet holds, so the list is
        // always a prefix of 0..3 and the drawn index equals the kind's code. lesprites must hold
        // the sprites in that order.
        int tirage = UnityEngine.Random.Range(0, lesobjets.Count);
        switch (tirage)
        {
            //objet soin
            case 0:
                objet = obj.soin;
                this.GetComponent<SpriteRenderer>().sprite = lesprites[0];

                break;
            //objet couteau
            case 1:
                this.GetComponent<SpriteRenderer>().sprite = lesprites[1];
                objet = obj.couteau;

                break;
            //objet Antidote
            case 2:
                this.GetComponent<SpriteRenderer>().sprite = lesprites[2];
                objet = obj.antidote;

                break;
            //objet Pistolet
            case 3:
                this.GetComponent<SpriteRenderer>().sprite = lesprites[3];
                objet = obj.pistolet;

                break;
        }
        switch (objet)
        {
            case obj.soin:
                pos = 0;
                break;
            case obj.couteau:
                pos = 1;
                break;
            case obj.antidote:
                pos = 2;
                break;
            case obj.pistolet:
                pos = 3;
                break;
            default:
                break;
        }


    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        //Si le joueur touche l'objet alors il est ajouté dans son inventaire et l'objet est détruit
        if (collider.gameObject.tag == "Player")
        {
            GameObject.Find("soin").GetComponent<inventaire>().setinventaire(pos,1);
            GameObject.Find("soin").GetComponent<inventaire>().blinkpos =pos;
            GameObject.Find("soin").GetComponent<inventaire>().blinkduration = 40;
            this.GetComponent<AudioSource>().Play();
            this.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
            GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(Drop());
        }
    }

    IEnumerator Drop()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);

    }
    IEnumerator DesactiverRB()
    {
        yield return new WaitForSeconds(0.5f);
        // The object needs a second BoxCollider2D, which is turned off after 0.5 s. The first one
        // is the one OnTriggerEnter2D disables at pickup.
        GetComponents<BoxCollider2D>()[1].enabled = false;

    }


}
