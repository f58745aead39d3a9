/*
 * Keeps the AudioSource volume equal to songVolume, 0.5 by default, re-applying it every frame, so
 * setVolume takes effect on the next Update.
 */
using UnityEngine;

public class Volume : MonoBehaviour
{
    private float songVolume = 0.5f;
    private AudioSource song;


    void Start()
    {
        song = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        song.volume = songVolume;

    }

    public void setVolume(float vol)
    {
        songVolume = vol;

    }
}
