/*
 * Runs a tutorial as a list of info panels shown one at a time. It sets up a three-monster board
 * and pauses the game status. It advances to the next panel the first time the player moves more
 * than 1 unit from positionStart, and the first time the monster count reaches zero, pausing again
 * each time. neplusafficher hides the current panel and resumes play.
 */
using System.Collections.Generic;
using UnityEngine;

public class tutoScript : MonoBehaviour
{
    public Vector3 positionStart;
    public GameObject player;
    public List<GameObject> lesinfos;
    public GameObject spawncraft;
    public Arme_Asset t;

    [SerializeField]
    BoardCreator bc;
    int infoNum = 0;
    bool deplacer = false;
    bool zombiesmort = false;

    // Use this for initialization
    void Start ()
    {
        lesinfos[0].SetActive(true);
        bc.Nbmonstre = 3;
        bc.NbmonstreTotal = 3;
        BoardCreator.GT = BoardCreator.Gamestatut.pause;
        t.degatsMax = 10000;
	}

    public void infosuivante()
    {
        lesinfos[infoNum].SetActive(false);
        infoNum++;
        // There is no bounds check: lesinfos needs an entry for each advance, or this throws
        // ArgumentOutOfRangeException.
        lesinfos[infoNum].SetActive(true);
    }

    public void neplusafficher()
    {
        lesinfos[infoNum].SetActive(false);
        BoardCreator.GT = BoardCreator.Gamestatut.encours;
    }

    public void teleporterCraft()
    {
        player.transform.position = spawncraft.transform.position;
        // GameObject.Find only returns active objects, so the menu must be active when this runs.
        GameObject.Find("menunextarea").SetActive(false);
        Time.timeScale = 1;
    }
	
	// Update is called once per frame
	void Update ()
    {
        

		if(Vector3.Distance(positionStart,player.transform.position) > 1 && !deplacer)
        {
            infosuivante();
            deplacer = true;
            BoardCreator.GT = BoardCreator.Gamestatut.pause;
        }
        // The two flags make each trigger fire only once.
        if(bc.Nbmonstre == 0 && !zombiesmort)
        {
            infosuivante();
            zombiesmort = true;
            BoardCreator.GT = BoardCreator.Gamestatut.pause;
        }
	}
}
