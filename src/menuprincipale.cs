using UnityEngine;

/// <summary>
/// Empty component, kept so scenes can reference it.
/// </summary>
public class menuprincipale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
