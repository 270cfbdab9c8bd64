/*
 * When the board has Survis set, runs a timed wave. For tmpSurvis seconds it spawns zombie copies
 * at random spawn points every 0.5 to 2 s, and Update shows the remaining time as a shrinking
 * fill. Afterwards it destroys the spawned zombies, waits 5 s, and has BoardCreator kill the mobs,
 * clear the map and generate the next one. survisLancer links the coroutine to Update, so the fill
 * is only written during a wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SurvivalWave : MonoBehaviour {

    [SerializeField]
    GameObject[] lesSpawns;
	public GameObject zombies;
	private List<GameObject> leszombies = new List<GameObject>();
    float tempsDebut;
    bool survisLancer = false;

	public GameObject imgTemps;
	private float tmpSurvis = 30.0f;

	// Use this for initialization
	void Start ()
    {
        // A level with Survis on begins with a wave.
        if (GameObject.Find("GameManager").GetComponent<BoardCreator>().Survis)
            StartCoroutine(start(tmpSurvis));
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (survisLancer)
		{
			// Example: in a 30 s wave, 12 s in, the fill is 1 - 12/30 = 0.6.
			imgTemps.GetComponent<Image>().fillAmount = 1 - (Time.time - tempsDebut) / tmpSurvis;
		}
	}

    IEnumerator start(float tempsSurvis)
    {
		imgTemps.SetActive(true);

		tmpSurvis = tempsSurvis;
        survisLancer = true;
        tempsDebut = Time.time;
        // The time is checked before the wait, so one more zombie can spawn up to 2 s after the
        // period ends.
        while (Time.time - tempsDebut <= tempsSurvis)
        {
            yield return new WaitForSeconds(Random.Range(0.5f, 2.0f));
            GameObject zomb = Instantiate(zombies);
            // The int overload of Random.Range excludes its maximum, so each index is valid as
            // long as lesSpawns is not empty.
            zomb.transform.position = lesSpawns[Random.Range(0, lesSpawns.Length)].transform.position;
			leszombies.Add(zomb);
			zomb.GetComponent<Zombie_IA>().setleplayer(GameObject.Find("Player"));
        }
        survisLancer = false;
		for(int i=0; i<leszombies.Count; i++)
		{
			// Zombies already destroyed compare equal to null under Unity's equality and are
			// skipped.
			if(leszombies[i] != null)
				Destroy(leszombies[i]);
		}
		leszombies.Clear();
		// The 5 s pause comes before the mobs and the board are cleared and the next map is generated.
		yield return new WaitForSeconds(5.0f);
		GameObject.Find("GameManager").GetComponent<BoardCreator>().tuerToutlesMob();
		GameObject.Find("GameManager").GetComponent<BoardCreator>().clearmap();
        GameObject.Find("GameManager").GetComponent<BoardCreator>().Survis = false;
        GameObject.Find("GameManager").GetComponent<BoardCreator>().generermapsuivante();
        print("survis terminé");
        imgTemps.SetActive(false);
    }

}
