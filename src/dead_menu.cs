/*
 * TryAgain hides the death menu object, then resets the player through the linked Player_stats.
 */
using UnityEngine;

public class dead_menu : MonoBehaviour
{
    public Player_stats ps;
    public GameObject menudead;

    void Start()
    {


    }

    public void TryAgain()
    {
        menudead.SetActive(false);
        ps.reinitialiserJoueur();
     
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
