/*
 * Static save-game storage under Saves/. Each save is a folder holding Game.xml (player values,
 * four counted slots and an item list), Chest.data and stats.data. Achievement counters come from
 * Saves/common/Achievement.data. Save and Charger set the shared nomsauvegarde, and the text
 * before its first '.' names the folder, so Save_abc.xml maps to Saves/Save_abc/Game.xml. Each XML
 * helper reloads the whole file, so one Save call reads and rewrites it eight times. saveencours
 * is true while the chest file is being read or written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class Sauvegarde : MonoBehaviour
{
    static private String nomsauvegarde;

    public static bool saveencours = false;
    void Start()
    {

    }

    public static int Nbsauvegarde()
    {
        // Every subdirectory of Saves/ is counted, including the common folder used for
        // achievements when it exists.
        return Directory.GetDirectories("Saves/").Length;
    }

    #region XML

    public static void Save(string nomsave, int area, float xp, inventaire inv,Inventaire_Item invItem,int seed)
    {
        nomsauvegarde = nomsave;
        inv.Getnbobjet(0);
        // Modifier and ModifierInventaire only change tags that already exist, so the file must
        // come from Create. A missing tag is simply not written, and no error is raised.
        Modifier("Area", area.ToString());
        Modifier("xp", xp.ToString());
        Modifier("seed", seed.ToString());
        ModifierInventaire("Item_0", inv.Getnbobjet(0).ToString());
        ModifierInventaire("Item_1", inv.Getnbobjet(1).ToString());
        ModifierInventaire("Item_2", inv.Getnbobjet(2).ToString());
        ModifierInventaire("Item_3", inv.Getnbobjet(3).ToString());
        ModifierInventaireItem(invItem);
    }

    public static void Charger(string nomsave,ref int area, ref float xp,ref inventaire inv,ref Inventaire_Item invItem,ref int seed)
    {
        nomsauvegarde = nomsave;
        // Charger returns an empty string for a missing tag, and int.Parse then throws
        // FormatException, so the load stops partway.
        area = int.Parse(Charger("Area"));
        xp = float.Parse(Charger("xp"));
        seed = int.Parse(Charger("seed"));
        inv.vider();
        inv.setinventaire(0, int.Parse(ChargerInventaire("Item_0")));
        inv.setinventaire(1, int.Parse(ChargerInventaire("Item_1")));
        inv.setinventaire(2, int.Parse(ChargerInventaire("Item_2")));
        inv.setinventaire(3, int.Parse(ChargerInventaire("Item_3")));
        // The item list is emptied first, because ChargerInventaireItem equips each flagged entry
        // at index tailleInventaire()-1 right after adding it.
        invItem.viderInventaire();
        ChargerInventaireItem(ref invItem);
    }

    /// <summary>
    /// Rebuilds the item inventory from Joueur/InventoryItem. Each Item gives an id (resolved with
    /// getitem), a quantity and an Equipe flag, where only 1 means equipped. An equipped entry goes
    /// through the first matching type check among Arme_Asset, Piece_Equipement_Asset,
    /// ArmeDistanceAsset and MunitionAsset. The unchanged document is saved back, and the method
    /// always returns an empty string.
    /// </summary>
    public static string ChargerInventaireItem(ref Inventaire_Item invItem)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        string[] nomarray = nomsauvegarde.Split('.');
        doc.LoadXml(File.ReadAllText("Saves/" + nomarray[0] + "/Game.xml"));


        foreach (var item in doc.GetElementsByTagName("Joueur"))
        if (item is XmlNode)
        {
                XmlNode XmlItem = (XmlNode)item;
                foreach (XmlNode child in XmlItem.ChildNodes)
                    if (child.Name == "InventoryItem")
                    {
                        foreach (XmlNode childItem in child)
                        {
                            // Fields are read by position, not by name, so the child order IdItem,
                            // Nbitem, Equipe that Create and ModifierInventaireItem write must be
                            // kept.
                            XmlNodeList champs = childItem.ChildNodes;
                            Inventaire_Item.Inventory_objet entree;
                            entree.item = invItem.getitem(int.Parse(champs.Item(0).InnerText));
                            entree.quantite = int.Parse(champs.Item(1).InnerText);
                            if(int.Parse(champs.Item(2).InnerText) == 1){
                                entree.equiper = true;
                            } else {
                                entree.equiper = false;
                            }
                            invItem.ajouter(entree);
                            if(entree.equiper){
                                if (entree.item is Arme_Asset) invItem.EquiperArme(invItem.tailleInventaire()-1);
                                else if (entree.item is Piece_Equipement_Asset) invItem.EquiperEquipement(invItem.tailleInventaire()-1);
                                else if (entree.item is ArmeDistanceAsset) invItem.EquiperArmeDistance(invItem.tailleInventaire()-1);
                                else if (entree.item is MunitionAsset) invItem.EquiperMunition(invItem.tailleInventaire()-1);
                            }
                        }
                }
        }
        doc.Save("Saves/" + nomarray[0] + "/Game.xml");
        return "";
    }
    /// <summary>
    /// Sets the text of every tag named nomBalise under Joueur/Inventory, then saves. Nothing
    /// changes if no such tag exists.
    /// </summary>
    public static void ModifierInventaire(string nomBalise, string valeur)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        string[] nomarray = nomsauvegarde.Split('.');
        doc.LoadXml(File.ReadAllText("Saves/" + nomarray[0] + "/Game.xml"));


        foreach (var item in doc.GetElementsByTagName("Joueur"))
            if (item is XmlNode)
            {
                XmlNode XmlItem = (XmlNode)item;
                foreach (XmlNode child in XmlItem.ChildNodes)
                    if (child.Name == "Inventory")
                    {
                        foreach(XmlNode balise in child)
                        if (balise.Name == nomBalise)
                        {
                           
                                balise.InnerText = valeur;
                            
                        }

                    }
            }
        doc.Save("Saves/" + nomarray[0] + "/Game.xml");



    }

    /// <summary>
    /// Returns the text of the first matching tag under Joueur/Inventory, or an empty string when
    /// none matches.
    /// </summary>
    public static string ChargerInventaire(string nomBalise)
    {
        string[] nomarray = nomsauvegarde.Split('.');
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(File.ReadAllText("Saves/" + nomarray[0] + "/Game.xml"));


        foreach (var item in doc.GetElementsByTagName("Joueur"))
            if (item is XmlNode)
            {
                XmlNode XmlItem = (XmlNode)item;
                foreach (XmlNode child in XmlItem.ChildNodes)
                    if (child.Name == "Inventory")
                    {
                        foreach (XmlNode balise in child)
                            if (balise.Name == nomBalise)
                            {
                                return balise.InnerText;
                            }
                    }
            }

        // This line runs only when the tag was not found.
        doc.Save("Saves/" + nomarray[0] + "/Game.xml");
        return "";

    }

    /// <summary>
    /// Replaces the saved item list. Existing InventoryItem elements are removed from the root,
    /// then a new one holding one Item per entry of invItem.inv is appended at the end. RemoveChild
    /// needs them to be direct children of the root, as Create writes them.
    /// </summary>
    public static void ModifierInventaireItem(Inventaire_Item invItem)
    {

        string[] nomarray = nomsauvegarde.Split('.');
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(File.ReadAllText("Saves/" + nomarray[0] + "/Game.xml"));


      
                XmlNode rootNode = doc.DocumentElement;

                XmlNodeList rn = doc.GetElementsByTagName("InventoryItem");
                if (rn == null || rn.Count == 0)
                {

                }
                else
                {
                    for (int i = 0; i < rn.Count; i++)
                    {

                        rootNode.RemoveChild(rn.Item(i));

                    }
                }
                XmlElement invItemc = doc.CreateElement("InventoryItem");
                for (int i = 0; i < invItem.inv.Count; i++)
                {
                    XmlElement itema = doc.CreateElement("Item");

                    XmlElement IdItem = doc.CreateElement("IdItem");
                    // For example, an equipped entry of 3 units becomes
                    // <Item><IdItem>id</IdItem><Nbitem>3</Nbitem><Equipe>1</Equipe></Item>, with
                    // id taken from invItem.IdItem.
                    IdItem.InnerText = invItem.IdItem(invItem.inv[i].item).ToString();

                    XmlElement Nbitem = doc.CreateElement("Nbitem");
                    Nbitem.InnerText = invItem.inv[i].quantite.ToString();


                    XmlElement isEquiper = doc.CreateElement("Equipe");
                    if (invItem.inv[i].equiper)
                    {
                        isEquiper.InnerText = "1";
                    }
                    else
                    {
                        isEquiper.InnerText = "0";
                    }

                    itema.AppendChild(IdItem);
                    itema.AppendChild(Nbitem);
                    itema.AppendChild(isEquiper);
                    invItemc.AppendChild(itema);
                    
                    

                

                }
                rootNode.AppendChild(invItemc);


            
        doc.Save("Saves/" + nomarray[0] + "/Game.xml");



    }
    /// <summary>
    /// Sets every direct child of Joueur named nomBalise, so Area, xp and seed must sit directly
    /// under Joueur. A missing tag is not created.
    /// </summary>
    public static void Modifier(string nomBalise,string valeur)
    {
        string[] nomarray = nomsauvegarde.Split('.');
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(File.ReadAllText("Saves/" + nomarray[0] + "/Game.xml"));


        foreach (var item in doc.GetElementsByTagName("Joueur"))
            if (item is XmlNode)
            {
                XmlNode XmlItem = (XmlNode)item;
                foreach (XmlNode child in XmlItem.ChildNodes)
                    if (child.Name == nomBalise)
                    {
                        child.InnerText = valeur;

                    }
                
            }
        doc.Save("Saves/" + nomarray[0] + "/Game.xml");

    }

    /// <summary>
    /// Returns the first direct child of Joueur with that name. If there is none, it returns an
    /// empty string, and only in that case saves the file.
    /// </summary>
    public static string Charger(string nomBalise)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        string[] nomarray = nomsauvegarde.Split('.');
        
        doc.LoadXml(File.ReadAllText("Saves/" + nomarray[0] + "/Game.xml"));


        foreach (var item in doc.GetElementsByTagName("Joueur"))
            if (item is XmlNode)
            {
                XmlNode XmlItem = (XmlNode)item;
                foreach (XmlNode child in XmlItem.ChildNodes)
                    if (child.Name == nomBalise)
                    {
                            return child.InnerText;
                      
                    }
            }
        doc.Save("Saves/" + nomarray[0] + "/Game.xml");
        return "";

    }
    /// <summary>
    /// Creates Saves/Save_&lt;name&gt; and sets BoardCreator.Nomsave to Save_&lt;name&gt;.xml,
    /// which maps back to this folder through the split on '.'. Game.xml starts at xp 0, Area 1 and
    /// slot counts 5, 10, 2 and 3. It also lists four items of one unit each, with only the first
    /// equipped.
    /// </summary>
    public static void Create(String name, string seed)
    {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.CloseOutput = true;
        BoardCreator.Nomsave = "Save_" + name + ".xml";
        
        Directory.CreateDirectory("Saves/Save_"+name);
        using (XmlWriter writer = XmlWriter.Create("Saves/Save_" + name+ "/Game.xml", settings))
        {
            writer.WriteStartElement("Joueur");
            writer.WriteStartElement("seed");
            writer.WriteString(seed);
            writer.WriteEndElement();
            writer.WriteStartElement("xp");
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteStartElement("Area");
            writer.WriteString("1");
            writer.WriteEndElement();



            writer.WriteStartElement("Inventory");
            writer.WriteStartElement("Item_0");
            writer.WriteString("5");
            writer.WriteEndElement();
            writer.WriteStartElement("Item_1");
            writer.WriteString("10");
            writer.WriteEndElement();
            writer.WriteStartElement("Item_2");
            writer.WriteString("2");
            writer.WriteEndElement();
            writer.WriteStartElement("Item_3");
            writer.WriteString("3");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("InventoryItem");

            writer.WriteStartElement("Item");
            
            writer.WriteStartElement("IdItem");
            writer.WriteString("26");
            writer.WriteEndElement();
            writer.WriteStartElement("Nbitem");
            writer.WriteString("1");
            writer.WriteEndElement();
            writer.WriteStartElement("Equipe");
            writer.WriteString("1");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("Item");

            writer.WriteStartElement("IdItem");
            writer.WriteString("41");
            writer.WriteEndElement();
            writer.WriteStartElement("Nbitem");
            writer.WriteString("1");
            writer.WriteEndElement();
            writer.WriteStartElement("Equipe");
            writer.WriteString("0");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("Item");

            writer.WriteStartElement("IdItem");
            writer.WriteString("42");
            writer.WriteEndElement();
            writer.WriteStartElement("Nbitem");
            writer.WriteString("1");
            writer.WriteEndElement();
            writer.WriteStartElement("Equipe");
            writer.WriteString("0");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("Item");

            writer.WriteStartElement("IdItem");
            writer.WriteString("43");
            writer.WriteEndElement();
            writer.WriteStartElement("Nbitem");
            writer.WriteString("1");
            writer.WriteEndElement();
            writer.WriteStartElement("Equipe");
            writer.WriteString("0");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();

        }

        // Both data files open in append mode, so an existing file keeps its lines and gains these
        // new ones. The -1 line marks an empty chest for ChargerCoffre.
        using (StreamWriter sw = new StreamWriter("Saves/Save_" + name + "/Chest.data", true))
        {
            sw.WriteLine(-1);
        }

        using (StreamWriter sw = new StreamWriter("Saves/Save_" + name + "/stats.data", true))
        {
            sw.WriteLine("0 0 0");
        }
    }
    #endregion
    #region Coffre
    /// <summary>
    /// Overwrites Chest.data with one "position quantity" line per non-null slot, where position
    /// comes from bdd.getPosItem. Empty slots are skipped, so gaps are lost: slots [A×2, empty,
    /// B×1] become two lines and load back into slots 0 and 1.
    /// </summary>
    public static void sauvercoffre(BDD_Asset_object bdd,Chest.ObjetsChest[] objetsOfChest)
    {
        string[] nomarray = nomsauvegarde.Split('.');
        saveencours = true;
        using (StreamWriter sw = new StreamWriter("Saves/" + nomarray[0] + "/Chest.data", false))
        {
            for(int i = 0; i < objetsOfChest.Length; i++)
            {
                if (objetsOfChest[i].item != null)
                {
                    sw.WriteLine(bdd.getPosItem(objetsOfChest[i].item) + " " + objetsOfChest[i].quantite);
                }
                
            }
        }
        saveencours = false;
    }

    /// <summary>
    /// Fills objetsOfChest from Chest.data, one slot per line starting at slot 0, resolving items
    /// with bdd.getItem. A first line of -1, or an empty file, loads nothing. Slots past the last
    /// line keep their old contents, and the array needs at least as many slots as there are lines.
    /// The folder comes from BoardCreator.Nomsave, so this works before Save or Charger has run.
    /// </summary>
    public static void ChargerCoffre(BDD_Asset_object bdd, ref Chest.ObjetsChest[] objetsOfChest)
    {
        string[] nomarray = BoardCreator.Nomsave.Split('.');
        saveencours = true;
        // The false argument only turns off byte-order-mark encoding detection. The file is still
        // opened for reading.
        using (StreamReader sr = new StreamReader("Saves/" + nomarray[0] + "/Chest.data", false))
        {
            string line = sr.ReadLine();
            
            if (line != null && line !="-1")
            {
                string[] champs = line.Split(' ');
                Chest.ObjetsChest item;
                item.item = bdd.getItem(int.Parse(champs[0]));
                item.quantite = int.Parse(champs[1]);

                line = sr.ReadLine();
                int i = 0;
                
                objetsOfChest[i] = item;
                
                
                while (line != null)
                {
                    print(line);
                    champs = line.Split(' ');
                    item.item = bdd.getItem(int.Parse(champs[0]));
                    item.quantite = int.Parse(champs[1]);
                    i += 1;
                    objetsOfChest[i] = item;
                    line = sr.ReadLine();
                    
                    
                }
                
            }
        }
        saveencours = false;
    }
    #endregion

    /// <summary>
    /// Achievement.data holds pairs of lines: a COUNTER index, then its count. For example, 2
    /// followed by 15 sets counter 2 to 15. The first pair is read before the loop, so an empty
    /// file makes int.Parse throw. Then, for counters 0 to 5, each locked achievement whose
    /// CountToUnlock is at most the counter's value is unlocked. Both dictionaries need all six
    /// keys, or the indexer throws KeyNotFoundException.
    /// </summary>
    public static void loadAchievement(ref Dictionary<Achievements.COUNTER, List<Achievement>> _achievements,  ref Dictionary<Achievements.COUNTER, int> _achievementCounter)
    {

        using (StreamReader sr = new StreamReader("Saves/common/Achievement.data", false))
        {
            
            string line = sr.ReadLine();

            Achievements.COUNTER c = (Achievements.COUNTER)int.Parse(line);
            line = sr.ReadLine();
            _achievementCounter[c] = int.Parse(line);

            
            while ((line = sr.ReadLine()) != null)
            {
                c = (Achievements.COUNTER)int.Parse(line);
                line = sr.ReadLine();
                _achievementCounter[c] = int.Parse(line);

            }
        }
        for (int i=0;i<6;i++)
        {
            Achievements.COUNTER c = (Achievements.COUNTER)i;
            foreach(Achievement achi in _achievements[c])
            {
                if(!achi.IsUnlocked && _achievementCounter[c] >= achi.CountToUnlock)
                {
                    achi.IsUnlocked = true;
                }
            }
        }
    }





    private void Update()
    {
        
    }


}
