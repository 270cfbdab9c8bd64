using UnityEngine;

public class ChampsVision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Anything entering the vision trigger moves to layer 9; exits and mobs also get child 0
        // moved to layer 10.
        collision.gameObject.layer = 9;
        if (collision.gameObject.tag == "exit" || collision.gameObject.tag == "Mob" )
            collision.gameObject.transform.GetChild(0).gameObject.layer = 10;

    }
}
