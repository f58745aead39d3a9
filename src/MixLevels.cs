/*
 * Passes slider values to the exposed "sfxVol" and "musicVol" parameters of the mixer.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MixLevels : MonoBehaviour
{
    public AudioMixer masterMixer;

    public void SetSfxLvl(float sfxLvl)
    {
        masterMixer.SetFloat("sfxVol",sfxLvl);
    }
    
    public void SetMusicLvl(float musicLvl)
    {
        masterMixer.SetFloat("musicVol",musicLvl);
    }
}
