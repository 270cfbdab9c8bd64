/*
 * Queues text messages in a static list shared by every instance. Update shows them one at a time
 * in the message Text, each for tempsNotification seconds. Achievement popups skip the queue and
 * drive a separate animated panel, found by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotificationSystem : MonoBehaviour
{
    /// <summary>
    /// Set to false while a message is shown, so Update does not start a second coroutine for the
    /// same head of the queue.
    /// </summary>
    bool peuxaffichersuivant = true;
    public static List<string> lesmessages = new List<string>();

    public Text message;

    public float tempsNotification;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (lesmessages.Count > 0 && peuxaffichersuivant)
        {
            StartCoroutine(afficher());
        }
    }

    IEnumerator afficher()
    {
        peuxaffichersuivant = false;
        message.text = lesmessages[0];
        yield return new WaitForSeconds(tempsNotification);
        // Remove deletes the first equal string, which is the head at index 0.
        lesmessages.Remove(lesmessages[0]);
        message.text = "";
        peuxaffichersuivant = true;
    }

    public static IEnumerator afficherAchievement(string name, string description)
    {
        GameObject.Find("Title_achievement").GetComponent<Text>().text = "Achievement ! "+name;
        GameObject.Find("Description_achievement").GetComponent<Text>().text = description;
        GameObject.Find("Achievement_notif").GetComponent<Animator>().SetBool("activate", true);
        // This pause is a fixed 5 s and does not use tempsNotification.
        yield return new WaitForSeconds(5.0f);
        GameObject.Find("Achievement_notif").GetComponent<Animator>().SetBool("activate", false);
    }

    public static void AjouterNotification(string msg)
    {
        // Only back-to-back duplicates are dropped: "A","A" queues once, while "A","B","A" queues
        // all three.
        if (lesmessages.Count > 0)
        {
            if (lesmessages[lesmessages.Count - 1] != msg)
            {
                lesmessages.Add(msg);
            }
        }
        else
        {
            lesmessages.Add(msg);
        }
    }
}
