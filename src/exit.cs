/*
 * Exit trigger. When the Player enters and BoardCreator reports no monsters left (Nbmonstre ≤ 0),
 * it opens the next-area menu and hands it the player object. Otherwise it posts a notification.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class exit : MonoBehaviour
{
    public GameObject menunextzone;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only returns active objects, so parentsmenunextlvl must be active when
        // Start runs.
        menunextzone = GameObject.Find("parentsmenunextlvl");


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            if (GameObject.Find("GameManager").GetComponent<BoardCreator>().Nbmonstre <= 0)
            {
                menunextzone.GetComponent<Next_Area_Menu>().activer();
                menunextzone.GetComponent<Next_Area_Menu>().go = collider.gameObject;
            }
            else
            {
                print("tout les zombies ne sont pas mort");
                NotificationSystem.AjouterNotification("tout les zombies ne sont pas mort");
                
            }


        }

    }
}
