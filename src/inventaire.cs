/*
 * Runs a four-entry quick-use bar: nbobjets holds each entry's count, lestext shows it in green or
 * red, and lesimages highlights the selected entry in white against dark grey. The scroll wheel or
 * the Avant and Apres buttons move the selection with wrap-around. Coroutines blink an entry's
 * count, or refill an entry's image over time while marking that entry unusable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class inventaire : MonoBehaviour
{
    [Header("Inventaire UI")]
    public Text[] lestext;
    public Image[] lesimages;

    [Header("Inventaire")]
    public int[] nbobjets;
    public bool[] peutetreutiliser;
    private int pos;
    public int blinkduration;
    public int blinkpos;

    // Start is called before the first frame update
    void Start()
    {
        // Counts above zero are shown in green; other counts keep the text color set in the editor
        // until vider or setinventaire changes it.
        for (int i = 0; i < 4; i++)
        {
            lestext[i].text = nbobjets[i].ToString();
            if (nbobjets[i] > 0)
                lestext[i].color = new Color(0, 1, 0);
        }
        pos = 0;
        lesimages[pos].color = new Color(1, 1, 1);
    }

    public void vider()
    {
        nbobjets[0] = 0;
        nbobjets[1] = 0;
        nbobjets[2] = 0;
        nbobjets[3] = 0;
        lestext[0].color = new Color(1, 0, 0);
        lestext[1].color = new Color(1, 0, 0);
        lestext[2].color = new Color(1, 0, 0);
        lestext[3].color = new Color(1, 0, 0);
        lestext[0].text = nbobjets[0].ToString();
        lestext[1].text = nbobjets[1].ToString();
        lestext[2].text = nbobjets[2].ToString();
        lestext[3].text = nbobjets[3].ToString();
    }

    public int Getnbobjet(int pos)
    {
        return nbobjets[pos];
    }

    /// <summary>
    /// Adds nb rather than setting the count, so a negative nb consumes items: a count of 2 with nb
    /// -2 gives 0 and turns red, while any other result turns green.
    /// </summary>
    public void setinventaire(int pos,int nb)
    {
        nbobjets[pos] = nbobjets[pos] + nb;
        lestext[pos].text = nbobjets[pos].ToString();
        if(nbobjets[pos]==0)
        {
            lestext[pos].color = new Color(1, 0, 0);
        }
        else
        {
            lestext[pos].color = new Color(0, 1, 0);
        }
    }

    private int avancer()
    {
        pos++;
        if (pos > 3)
        {
            pos = 0;
        }
        return pos;
    }
    private int reculer()
    {
        pos--;
        if (pos<0)
        {
            pos = 3;
        }
        return pos;
    }

    private void Update()
    {
        // The selection moves only when time runs at normal speed, so a paused or slowed game
        // ignores the wheel and both buttons.
        if (Time.timeScale == 1)
        {
            float mouse = Input.GetAxis("Mouse ScrollWheel");
            // Scrolling down or pressing Apres advances, and scrolling up or pressing Avant goes
            // back. If both happen in one frame, the selection moves forward and then back, ending
            // where it started.
            if (mouse < 0 || Input.GetButtonDown("Apres"))
            {
                lesimages[pos].color = new Color(0.11f, 0.11f, 0.11f);
                pos = avancer();
                lesimages[pos].color = new Color(1, 1, 1);
            }
            if (mouse > 0 || Input.GetButtonDown("Avant"))
            {
                lesimages[pos].color = new Color(0.11f, 0.11f, 0.11f);
                pos = reculer();
                lesimages[pos].color = new Color(1, 1, 1);
            }
        }
    } 

    /// <summary>
    /// Each fixed step with blinkduration above zero toggles the count text at blinkpos and uses up
    /// one step. At zero the text is forced visible, so an odd count never leaves it hidden.
    /// </summary>
    private void FixedUpdate()
    {
        if(blinkduration>0)
        {
            this.lestext[blinkpos].enabled = !this.lestext[blinkpos].enabled;
            blinkduration--;
        }
        else
        {
            this.lestext[blinkpos].enabled = true;
        }
    }

    public int getpos()
    {
        return pos;
    }

    /// <summary>
    /// Fades the count out, in, then out again in half-second steps, leaving its alpha at 0.
    /// </summary>
    public IEnumerator Clignoter(int pos)
    {
        this.lestext[pos].color = new Color(this.lestext[pos].color.r, this.lestext[pos].color.g, this.lestext[pos].color.b, 0f);
        yield return new WaitForSeconds(0.5f);
        this.lestext[pos].color = new Color(this.lestext[pos].color.r, this.lestext[pos].color.g, this.lestext[pos].color.b, 1f);
        yield return new WaitForSeconds(0.5f);
        this.lestext[pos].color = new Color(this.lestext[pos].color.r, this.lestext[pos].color.g, this.lestext[pos].color.b, 0f);
    }

    /// <summary>
    /// Marks the entry unusable and refills its image once per second: temps 3 gives 1/3, 2/3, then
    /// 1. A temps of 0 or less skips the loop and frees the entry at once.
    /// </summary>
    public IEnumerator ChargerArme(int pos,float temps)
    {
        this.peutetreutiliser[pos] = false;
        this.lesimages[pos].fillAmount = 0f;
        for(float i = 0f; i<temps;i++)
        {
            yield return new WaitForSeconds(1f);
            this.lesimages[pos].fillAmount = (i + 1f) / temps;
        }
        this.lesimages[pos].fillAmount = 1f;
        this.peutetreutiliser[pos] = true;
    }
}
