using UnityEngine;

public class Fix_UI : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Reapplied every frame, so this scale wins over any other change. Negative values on all
        // axes mirror the object.
        transform.localScale = new Vector3(-0.004552737f, -0.004552737f, -0.004552737f);
    }
}
