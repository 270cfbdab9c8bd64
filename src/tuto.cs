using UnityEngine;

public class tuto : MonoBehaviour {

    

	// Use this for initialization
	void Start ()
    {
        // Freezes time-scaled gameplay until any key is pressed.
        Time.timeScale = 0;
	}

    public void ok()
    {
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(Input.anyKey)
        {
            ok();
        }
	}
}
