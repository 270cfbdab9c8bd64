/*
 * Looks up translated text in an XML dictionary asset for the language named by the "langues"
 * player preference. Both lookups parse the whole asset on each call and walk every language
 * element, matching its first child's text against the static currentlanguage. traduire reads
 * pairs of texts from the language's second child, traduireMot single texts from its third. Update
 * keeps currentlanguage in step with the preference.
 */
using UnityEngine;
using System.Xml;

public class ObjectTraductionEngine : MonoBehaviour
{
    public TextAsset dictionary;
    public string languageName = "";
    public static string currentlanguage;

    void Start()
    {
        languageName = "";

        if (PlayerPrefs.HasKey("langues"))
        {
            currentlanguage = PlayerPrefs.GetString("langues");
        }


        traduireMot("Niveau");

    }






    public string[] traduire(string Nombalise)
    {
        string[] stock = new string[2];
        XmlDocument GrosDocXML = new XmlDocument();
        // A null resolver stops the parser from fetching external DTDs or entities.
        GrosDocXML.XmlResolver = null;
        GrosDocXML.LoadXml(dictionary.text);

        foreach (XmlNode language in GrosDocXML.GetElementsByTagName("language"))
        {
            XmlNodeList balisedelalangue = language.ChildNodes;
            if (balisedelalangue.Item(0).InnerText == currentlanguage)
            {
                foreach (XmlNode motphrase in balisedelalangue.Item(1).ChildNodes)
                {
                    XmlNodeList baliseMot = motphrase.ChildNodes;
                    if (baliseMot.Item(0).InnerText == Nombalise)
                    {
                        stock[0] = baliseMot.Item(1).InnerText;
                        stock[1] = baliseMot.Item(2).InnerText;
                        // The first matching entry wins; with no match both slots come back null.
                        return stock;
                    }
                }
            }
        }
        return stock;
    }



    public string traduireMot(string Nombalise)
    {
        string stock = "";
        XmlDocument GrosDocXML = new XmlDocument();
        GrosDocXML.XmlResolver = null;
        GrosDocXML.LoadXml(dictionary.text);
        
        foreach (XmlNode language in GrosDocXML.GetElementsByTagName("language"))
        {
            XmlNodeList balisedelalangue = language.ChildNodes;
            if(balisedelalangue.Item(0).InnerText == currentlanguage)
            {
                foreach (XmlNode motphrase in balisedelalangue.Item(2).ChildNodes)
                {
                    XmlNodeList baliseMot = motphrase.ChildNodes;
                    if (baliseMot.Item(0).InnerText == Nombalise)
                    {
                        return baliseMot.Item(1).InnerText;
                    }
                }                
            }
        }
        // An unknown key or language yields an empty string here.
        return stock;
    }
 


    void Update()
    {
        // Comparing against languageName means currentlanguage is reassigned only when the stored
        // preference changes.
        if (languageName != PlayerPrefs.GetString("langues"))
        {
            currentlanguage = PlayerPrefs.GetString("langues");
            languageName = currentlanguage;
        }

    }

}
