using UnityEngine;

public class Combat_pop : MonoBehaviour {

    int tempsavant;
	// Use this for initialization
	void Start () {
        tempsavant = (int)Time.time;
        // Random offset so that stacked damage pop-ups do not overlap.
        transform.localPosition = new Vector3(Random.Range(-0.73f, 0.73f), Random.Range(-0.103f, -0.603f),0);
	}
	
	// Update is called once per frame
	void Update () {
        // Compares whole seconds, so the pop-up goes at the next whole second, 0 to 1 s after it
        // came.
        if (((int)Time.time - tempsavant) >= 1)
        {
            Destroy(this.gameObject);
        }
    }
}
