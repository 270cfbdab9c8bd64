using UnityEngine;
using System.Xml;
using UnityEngine.UI;

/// <summary>
/// gere les langue du jeu et affiche le text par rapport a la langue choisis
/// </summary>
public class xmlreader : MonoBehaviour
{

    /// <summary>
    /// xml contenant les dico
    /// </summary>
    public TextAsset dictionary;

    /// <summary>
    /// langue actuel
    /// </summary>
    public static string currentlanguage;
    /// <summary>
    /// Starts as "", so the first Update with a set language runs Reader().
    /// </summary>
    public string languageName = "";

    /// <summary>
    /// nom balise dans le xml
    /// </summary>
    public string Nombalise;

    /// <summary>
    /// gameobject affichant le texte
    /// </summary>
    public Text letext;

    void Start()
    {
        // Cleared again so that every instance refreshes its text once currentlanguage is known.
        languageName = "";
        if (PlayerPrefs.HasKey("langues"))
        {
            //changer la langue actuel avec la clé sauvegarder
            currentlanguage = PlayerPrefs.GetString("langues");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reparsing happens only when the static language changes, so one change from any script
        // updates every text.
        if (languageName != currentlanguage)
        {
            languageName = currentlanguage;
            Reader();
        }

    }

    public string traduire()
    {
        XmlDocument xmldoc = new XmlDocument();
        // No external entities or DTDs are resolved from the dictionary.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(dictionary.text);
        foreach (XmlNode achievements in xmldoc.GetElementsByTagName("succes"))
        {
            XmlNodeList achievement = achievements.ChildNodes;
            // Each language block must have its language code as the first child.
            if (achievement.Item(0).InnerText == currentlanguage)
            {
                foreach (XmlNode success in achievement)
                {
                    if (success.Name == Nombalise)
                    {
                        return success.InnerText;
                    }
                }
            }
        }

        // Returns "" when the language or the tag is missing.
        return "";
    }

    /// <summary>
    /// change la langue de text
    /// </summary>
    void Reader()
    {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(dictionary.text);
        foreach (XmlNode language in xmldoc.GetElementsByTagName("language"))
        {
            XmlNodeList balisedelalangue = language.ChildNodes;
            // If nothing matches, letext keeps its previous text.
            if (balisedelalangue.Item(0).InnerText == currentlanguage)
            {
                foreach (XmlNode balise in balisedelalangue)
                {
                    if (balise.Name == Nombalise)
                    {
                        letext.text = balise.InnerText;
                    }
                }
            }
        }
    }
}
