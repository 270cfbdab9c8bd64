using UnityEngine;

public class Explosion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Removes itself once the animator returns to the "New State" state, meaning the explosion
        // clip has ended.
        if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State"))
        {
            Destroy(this.gameObject);
        }
    }
}
