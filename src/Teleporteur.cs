/*
 * On a 2D trigger entry by an object tagged "Player", moves the assigned player to BoardCreator's
 * PlayerPos.
 */
using UnityEngine;

public class Teleporteur : MonoBehaviour {


    public GameObject player;


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            player.transform.position = GameObject.Find("GameManager").GetComponent<BoardCreator>().PlayerPos;
        }
    }

}
