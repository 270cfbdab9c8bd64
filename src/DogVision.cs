/*
 * When the player's collider enters this trigger, the Player object becomes the target of the
 * Zombie_Dog_IA on the parent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DogVision : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            gameObject.transform.parent.gameObject.GetComponent<Zombie_Dog_IA>().setleplayer(GameObject.Find("Player"));
        }
    }
}
