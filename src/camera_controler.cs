using UnityEngine;

public class camera_controler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        // At full axis input the camera pans at 20 units per second, scaled by deltaTime.
        transform.Translate(new Vector3(x*20f*Time.deltaTime, y*20f*Time.deltaTime,0));
	}
}
