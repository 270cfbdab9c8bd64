/*
 * Language picker on a Dropdown. Its options are the Name children of each language element in the
 * dictionary XML. The choice is stored both in xmlreader.currentlanguage and in the PlayerPrefs
 * key langues.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;


public class SelectLanguage : MonoBehaviour
{
    public TextAsset dictionary;
    void Start()
    {
        // Options must be loaded before indexlangue searches them. When no key is saved yet, the
        // caption currently shown is saved as the language.
        loaddropdown();
        if (PlayerPrefs.HasKey("langues"))
        {
            xmlreader.currentlanguage = PlayerPrefs.GetString("langues");
            GetComponent<Dropdown>().value = indexlangue();
        } else
        {
           changerlangue();
        }
       



    }
     public void changerlangue()
    {

        xmlreader.currentlanguage = GetComponent<Dropdown>().captionText.text;
        PlayerPrefs.SetString("langues", xmlreader.currentlanguage);


    }

    // Update is called once per frame
    void Update()
    {

    }
    private int indexlangue()
    {
        for (int i = 0; i < GetComponent<Dropdown>().options.Count; i++)
        {
            if (GetComponent<Dropdown>().options[i].text == xmlreader.currentlanguage)
                return i;
        }
        // Returns -1 when the saved name matches no option text.
        return -1;
    }
    
    public void loaddropdown()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(dictionary.text);

        XmlNodeList BNList = doc.GetElementsByTagName("language");
        List<string> nomlangue = new List<string>();
        foreach (var item in BNList)
        if (item is XmlNode)
        {
                XmlNode XmlItem = (XmlNode)item;
                foreach (XmlNode child in XmlItem.ChildNodes)
                    if (child.Name == "Name")
                        nomlangue.Add(child.InnerText);
        }
       GetComponent<Dropdown>().AddOptions(nomlangue);
    }
}
