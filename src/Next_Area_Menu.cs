/*
 * Pause dialog for moving to the next area. activer shows menu and stops time, and No hides it and
 * resumes. Yes clears the current map, hides the menu, generates the next map, then resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Next_Area_Menu : MonoBehaviour
{
    public GameObject menu;
    public GameObject go;
    void Start()
    {



    }

    public void activer(){

        menu.SetActive(true);
        Time.timeScale = 0.0f;

    }
    public void Yes()
    {
        print("ok on peut continuer");
        GameObject.Find("GameManager").GetComponent<BoardCreator>().clearmap();
       
        menu.SetActive(false);
        GameObject.Find("GameManager").GetComponent<BoardCreator>().generermapsuivante();

        Time.timeScale = 1.0f;


    }

    public void No()
    {
        menu.SetActive(false);
        Time.timeScale = 1.0f;


    }
    // Update is called once per frame
    void Update()
    {

    }

}
