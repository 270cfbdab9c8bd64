/*
 * When Return is pressed, reads a slash command from the InputField on the same GameObject and
 * runs it against the scene: teleport the player to a tagged object, add items to the inventory,
 * give experience or kill all mobs. Pressing L separately adds one of each item id from 0 to 12.
 * Errors go to print and are not rethrown, and the field is cleared after any slash input whose
 * case does not throw. Scene objects are looked up by name on each use, so "BDD", "Player" and
 * "GameManager" must exist.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class Debug_Console : MonoBehaviour { 
    public GameObject joueur;
    public Inventaire_Item inv;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            // The type is a struct, because its fields are assigned on an unassigned local. Each
            // ajouter call gets a copy, and all three fields are set before each call.
            Inventaire_Item.Inventory_objet io;
            for (int i = 0; i < 13; i++)
            {
                io.item = GameObject.Find("BDD").GetComponent<BDD_Asset_object>().getItem(i);
                io.quantite = 1;
                io.equiper = false;
                inv.ajouter(io);
            }

        }
		if(Input.GetKeyDown(KeyCode.Return))
        {
            string s = this.GetComponent<InputField>().text;
            // Input that does not start with '/' is left in the field untouched.
            if(s.Length > 0)
            {
                if(s[0] == '/')
                {
                    // Example: "/get 3 5" splits into "" and "get 3 5", giving args "get", "3",
                    // "5". Text after a second slash is dropped: "/tp a/b" reads as "tp a".
                    string[] command = s.Split('/');
                    // Extra spaces produce empty arguments, so "/tp  x" has three args and fails
                    // the count check. An unknown word matches no case and is simply cleared.
                    string[] args = command[1].Split(' ');
                    switch (args[0])
                    {
                        case "tp":
                            if (args.Length == 2)
                            {
                                try
                                {
                                    // FindGameObjectWithTag returns null when nothing has the tag,
                                    // and it throws for an undefined tag; the catch handles both.
                                    joueur.transform.position = GameObject.FindGameObjectWithTag(args[1]).transform.position;
                                }
                                catch
                                {
                                    print("Erreur le gameobject n'existe pas");
                                }

                            }
                            else
                            {
                                print("Erreur la commande tp n'a que 1 argument (string)");
                            }
                            break;
                        case "get":
                            if (args.Length == 3)
                            {
                                try
                                {
                                    Inventaire_Item.Inventory_objet io;
                                    // Int32.Parse throws FormatException or OverflowException on
                                    // bad numbers, and the catch below prints these.
                                    io.item = GameObject.Find("BDD").GetComponent<BDD_Asset_object>().getItem(Int32.Parse(args[1]));
                                    io.quantite = Int32.Parse(args[2]);
                                    io.equiper = false;
                                    inv.ajouter(io);
                                    NotificationSystem.AjouterNotification(io.item.ItemName+" was added");
                                    // Re-selects the field so the next command can be typed
                                    // straight away.
                                    this.GetComponent<InputField>().Select();
                                }
                                catch(Exception e)
                                {
                                    print(e.ToString());
                                }
                            }
                            else
                            {
                                print("Error commande get has 2 arguments (int,int)");
                            }
                            break;
                        case "getxp":
                            if(args.Length == 2)
                            {
                                try
                                {
                                    GameObject.Find("Player").GetComponent<Player_stats>().donnerXp(Int32.Parse(args[1]));
                                }
                                catch(Exception e)
                                {
                                    print(e.ToString());
                                }
                                
                            }
                            else
                            {
                                print("Error commande getxp has 1 arguments (int)");
                            }
                            break;
                        case "killall":
                            if(args.Length == 1)
                            {
                                // This call is outside any try, so a missing GameManager throws
                                // and skips the clearing of the field.
                                GameObject.Find("GameManager").GetComponent<BoardCreator>().tuerToutlesMob();
                            }
                            else
                            {
                                print("Error killall has not argument");
                            }
                            break;
                    }
                    this.GetComponent<InputField>().text = "";
                }
            }
        }
	}
}
