using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_Script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The cursor is hidden in every scene that uses this script; on the main menu,
        // Start_Button is selected so keyboard or pad input has a focus.
        Cursor.visible = false;
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {

        GameObject.Find("Start_Button").GetComponent<UnityEngine.UI.Button>().Select();
        }

    }

    // Update is called once per frame
    void Update()
    { 
        
    }

    public void StartButton()
    {
        AudioSource sound = gameObject.GetComponent<AudioSource>();
        sound.Play();
        // isPlaying is true right after Play when a clip is assigned, so the scene loads at once;
        // the new scene then cuts the click sound off.
        if(sound.isPlaying == true)
        {
            SceneManager.LoadScene("Tower_waves");
        }
        //commencer le jeu

    }



    //Code du bouton Credits
    public void CreditButton()
    {

        AudioSource sound = gameObject.GetComponent<AudioSource>();
        sound.Play();
        if (sound.isPlaying == true)
        {
            SceneManager.LoadScene("Credits");
        }

    }

    //Code du bouton Menu
    public void MenuButton()
    {

        AudioSource sound = gameObject.GetComponent<AudioSource>();
        sound.Play();
        if (sound.isPlaying == true)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
