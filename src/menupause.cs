/*
 * Runs the in-game pause menu. Escape or the Start button toggles it and sets the shared
 * BoardCreator.GT between encours and pause. UI callbacks resume play, go to the main menu, quit,
 * and set the static control mode and the HUD's visibility from two toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menupause : MonoBehaviour {

    public GameObject menu;

    public GameObject btstart;

    public Toggle controleron;

    public Toggle controleronDeux;

    public GameObject HUD;

    // Use this for initialization
    void Start () {
        
    }

    public void resume()
    {
        menu.SetActive(false);
        BoardCreator.GT = BoardCreator.Gamestatut.encours;
    }

    public void mainmenu()
    {
        SceneManager.LoadScene("scene/mainmenu");
    }

    public void quitGame()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update() {

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Start"))
        {

            if (BoardCreator.GT == BoardCreator.Gamestatut.encours)
            {
                menu.SetActive(true);
                // Gives the menu's first button focus so a gamepad can navigate it.
                btstart.GetComponent<Button>().Select();
                BoardCreator.GT = BoardCreator.Gamestatut.pause;
            }
            else
            {
                // Any status other than encours, not only pause, is switched back to encours here.
                menu.SetActive(false);
                BoardCreator.GT = BoardCreator.Gamestatut.encours;
            }
        }
    }

    /// <summary>
    /// change le mode de controle (manette ou souris)
    /// </summary>
    public void changerModControle()
    {
        if (controleron.isOn)
            BoardCreator.Gc = BoardCreator.GameControl.gamepad;
        else
            BoardCreator.Gc = BoardCreator.GameControl.mouse;
    }

    /// <summary>
    /// affiche ou met en pose le HUD
    /// </summary>
    public void extraHUD()
    {
        if (controleronDeux.isOn)
            HUD.SetActive(true);
        else
            HUD.SetActive(false);
    }


}
