/*
 * Runs a game clock in a coroutine that adds one minute per tick, carries minutes into hours and
 * hours into days, and shows the time on this object's Text. The counters are static, so any code
 * can read them or halt the clock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DayTimer : MonoBehaviour
{
    [Range(0.1f, 10f)]
    public float vitesse=1f;

    public static int days;
    public static int hours;
    public static int minutes;
    private static bool isstop;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Timer());
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public static void STOP() {
        isstop = true;
    }

    public static void START() {
        isstop = false;
    }

    IEnumerator Timer()
    {
        while (!isstop)
        {
            // At vitesse 2, a game minute lasts 0.5 real seconds.
            yield return new WaitForSeconds(1f/vitesse);
            minutes++;
            // Minute 60 wraps to 0 and adds an hour. Hour 24 wraps the same way into a day.
            if(minutes%60 == 0)
            {
                hours++;
                minutes = 0;
            }
            if(hours%24 == 0 && hours != 0)
            {
                days ++;
                hours = 0;
            }
            // Days count from zero, so the label shows Day 1 at start.
            GetComponent<Text>().text = "Day "+(days+1)+ "\n" + hours.ToString("00") + "h" + minutes.ToString("00") + "m";
        }
    }
    public static string Time()
    {
        return days+"  "+hours+" "+minutes;
    }


}
