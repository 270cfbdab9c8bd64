using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



/// <summary>
/// Menu principal, permet de lancer une nouvelle partie ou charger une sauvegarde si elle existe
/// </summary>
public class menu : MonoBehaviour {

    /// <summary>
    /// Name of the save folder under "Saves/" that delete and load act on; it mirrors the dropdown
    /// caption.
    /// </summary>
    string saveselect = "";

    public Image barre;

    public GameObject lemenuprincipale;

    public GameObject labarredecharge;

    public Text infochargement;

    public GameObject credits;

    public string nomdelascene;

    public string nomDeLaSceneTuto;

    public GameObject listesauvegarde;

    public AudioSource ac;

    public GameObject menunewgame;

    public GameObject listeSucces;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Change la sauvegarde selectionner
    /// </summary>
    public void changerSave()
    {
        // Reads the caption, not the option list, so after a delete it picks up whatever caption
        // was set just before.
        saveselect = listesauvegarde.GetComponent<Dropdown>().captionText.text;
    }

    public void credit()
    {
        ac.Play();
        lemenuprincipale.SetActive(false);
        credits.SetActive(true);
    }


    /// <summary>
    /// Afficher menu des succes
    /// </summary>
    public void afficherSucces()
    {
        lemenuprincipale.SetActive(false);
        listeSucces.SetActive(true);
        listeSucces.GetComponentInChildren<Scrollview>().loadAchievement();
    }

    /// <summary>
    /// Retour vers menu principal
    /// </summary>
    public void backmenuPrincipale3()
    {
        lemenuprincipale.SetActive(true);
        listeSucces.SetActive(false);
    }

    public void infocrontrole()
    {
        lemenuprincipale.SetActive(false);
    }

    /// <summary>
    /// Supprime la partie selectionner
    /// </summary>
    public void SupprimerPartie()
    {
        //supression fichier
        Directory.Delete("Saves/" + saveselect, true);
        // The folder is already gone before the option is removed; if the delete throws, the list
        // stays unchanged.
        listesauvegarde.GetComponent<Dropdown>().options.RemoveAt(listesauvegarde.GetComponent<Dropdown>().value);
        // Resetting to 0 after the removal shifts the selection to the first remaining save.
        listesauvegarde.GetComponent<Dropdown>().value = 0;
        try
        {
            // Indexing an empty option list throws; the catch treats that as "no saves left".
            listesauvegarde.GetComponent<Dropdown>().captionText.text = listesauvegarde.GetComponent<Dropdown>().options[listesauvegarde.GetComponent<Dropdown>().value].text;
        }
        catch
        {
            listesauvegarde.GetComponent<Dropdown>().captionText.text = "";
            // The first Button child and the third Button child (index 2) are disabled when no
            // save remains; this depends on the child order in the prefab.
            listesauvegarde.GetComponentInChildren<Button>().interactable = false;
            listesauvegarde.GetComponentsInChildren<Button>()[2].interactable = false;
        }
        changerSave();
    }

    /// <summary>
    /// Change de la scene menu vers menu principal
    /// </summary>
    public void back()
    {
        ac.Play();
        lemenuprincipale.SetActive(true);
        credits.SetActive(false);
    }

    /// <summary>
    /// Change de la scene menu vers menu principal
    /// </summary>
    public void backmenuprincipale()
    {
        ac.Play();
        lemenuprincipale.SetActive(true);
        listesauvegarde.SetActive(false);
    }

    /// <summary>
    /// Change de la scene menu vers menu principal
    /// </summary>
    public void backmenuprincipaledeux()
    {
        ac.Play();
        lemenuprincipale.SetActive(true);
        menunewgame.SetActive(false);
    }

    /// <summary>
    /// Qutiter le jeux
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Lancer une nouvelle partie
    /// </summary>
    public void play()
    {
        ac.Play();
        // An empty, non-numeric or too large seed creates no save and loads no scene.
        int seed;
        if (!int.TryParse(GameObject.Find("seedfield").GetComponent<InputField>().text, out seed))
            return;
        IntRange.seed = seed;
        // The seed must be set before Sauvegarde.Create, so world generation for the new run
        // follows it.
        IntRange.setSeed();
        //Lancer la nouvelle partie
        Sauvegarde.Create(GameObject.Find("nomsave").GetComponent<InputField>().text,GameObject.Find("seedfield").GetComponent<InputField>().text);
        menunewgame.SetActive(false);
        labarredecharge.SetActive(true);
        StartCoroutine(loadindscene());
    }

    /// <summary>
    /// lancer le menu nouvelle partie
    /// </summary>
    public void menuNouvellePartie()
    {
        ac.Play();
        lemenuprincipale.SetActive(false);
        menunewgame.SetActive(true);
        // Seeds from the hash of the current time text; Mathf.Abs keeps it non-negative except for
        // int.MinValue, which has no positive form.
        GameObject.Find("seedfield").GetComponent<InputField>().text = Mathf.Abs(System.DateTime.Now.ToString().GetHashCode()).ToString();
    }

    /// <summary>
    /// lancer une partie
    /// </summary>
    public void load()
    {
        //lancer la save
        BoardCreator.Nomsave = saveselect + ".xml";
        listesauvegarde.SetActive(false);
        labarredecharge.SetActive(true);
        StartCoroutine(loadindscene());

    }

    /// <summary>
    /// lancer le menu pour charger une partie
    /// </summary>
    public void listePartie()
    {
        ac.Play();
        // Options are cleared first so that reopening the list does not add duplicates.
        listesauvegarde.GetComponent<Dropdown>().options.Clear();
        lemenuprincipale.SetActive(false);
        listesauvegarde.SetActive(true);
        List<string> allsave = new List<string>();

        foreach (var file in Directory.GetDirectories("Saves/"))
        {
            // Splitting on '/' relies on the "Saves/" prefix; the part after the first '.' is
            // dropped.
            var decoup = file.Split('/')[1].Split('.')[0];
            // "common" holds shared data, not a run, so it is left out of the list.
            if (decoup != "common")
            {
                allsave.Add(decoup);
            }
        }
        listesauvegarde.GetComponent<Dropdown>().AddOptions(allsave);
        saveselect = listesauvegarde.GetComponent<Dropdown>().captionText.text;

        // "common" is not a save, so the listed saves decide whether the buttons are disabled.
        if (allsave.Count == 0)
        {
            listesauvegarde.GetComponentInChildren<Button>().interactable = false;
            listesauvegarde.GetComponentsInChildren<Button>()[2].interactable = false;
        }
    }

    public void tutorial()
    {
        ac.Play();
        lemenuprincipale.SetActive(false);
        labarredecharge.SetActive(true);
        StartCoroutine(loadindscenetuto());
    }
    /// <summary>
    /// Barre de chargement + lancement scene suivante
    /// </summary>
    private IEnumerator loadindscene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(nomdelascene);
        while (async.isDone == false)
        {
            // LoadSceneAsync progress stops at 0.9 until activation, so dividing by 0.9 maps the
            // bar to 0..1; for example 0.45 shows 50%.
            float pourcentage = async.progress / 0.9f;
            barre.fillAmount = pourcentage;
            float intpourcentage = pourcentage * 100;
            // Format "###" prints nothing for 0, so the first frame shows "Chargement : %".
            infochargement.text = "Chargement : " + intpourcentage.ToString("###") + "%";
            yield return null;
        }

    }
    private IEnumerator loadindscenetuto()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(nomDeLaSceneTuto);
        while (async.isDone == false)
        {
            float pourcentage = async.progress / 0.9f;
            barre.fillAmount = pourcentage;
            float intpourcentage = pourcentage * 100;
            infochargement.text = "Chargement : " + intpourcentage.ToString("###") + "%";
            yield return null;
        }

    }

    /// <summary>
    /// Activer ou désactiver le seed dans menu nouvelle partie
    /// </summary>
    public void toggleSeed()
    {
        if (GameObject.Find("Toggle").GetComponent<Toggle>().isOn)
        {
            //activer le nouveau seed
            GameObject.Find("seedfield").GetComponent<InputField>().interactable = false;

        }
        else
        {
            //desactiver le nouveau seed
            GameObject.Find("seedfield").GetComponent<InputField>().interactable = true;
        }
    }

    /// <summary>
    /// verifie nom sauvegarde
    /// </summary>
    /// <param name="save"></param>
    /// <returns></returns>
    bool estUnesauvegarde(string save)
    {
        // Matches full folder names including any extension, unlike listePartie, which cuts at
        // '.'.
        foreach (var file in Directory.GetDirectories("Saves/"))
        {
            var decoup = file.Split('/')[1];
            if (decoup == save)
                return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update()
    {
        //Desactiver le boutton si le champ pour la sauvegarde est vide
        if (GameObject.Find("nomsave") != null)
        {
            // The "Save_" prefix has to match the folder names that Sauvegarde.Create makes, or
            // duplicates will not be caught.
            if (GameObject.Find("nomsave").GetComponent<InputField>().text == "" || estUnesauvegarde("Save_" + GameObject.Find("nomsave").GetComponent<InputField>().text))
            {
                GameObject.Find("Play").GetComponent<Button>().interactable = false;
            }
            else
            {
                GameObject.Find("Play").GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Changer la seed avec des nombre aleatoire
    /// </summary>
    public void RefreshSeed()
    {
        // Random.Range with int arguments excludes the max, so the seed falls in
        // 0..int.MaxValue-1.
        GameObject.Find("seedfield").GetComponent<InputField>().text = UnityEngine.Random.Range(0, int.MaxValue).ToString();
    }
}
