/*
 * tirerarme swaps the AudioSource clip to the first entry of lesclips and plays it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] lesclips;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void tirerarme()
    {

        GetComponent<AudioSource>().clip = lesclips[0];
        GetComponent<AudioSource>().Play();
    }

}
