/*
 * Passes values unchanged to the mixer's exposed musicVol and sfxVol parameters, so callers must
 * supply values in the units those parameters use.
 */
using UnityEngine;
using UnityEngine.Audio;


public class SetAudioLevels : MonoBehaviour
{
    public AudioMixer mainMixer;

    public void SetMusicLevel(float musicLvl)
    {
       
        
        mainMixer.SetFloat("musicVol", musicLvl);
        
    }

    public void SetSfxLevel(float sfxLevel)
    {
        mainMixer.SetFloat("sfxVol", sfxLevel);
    }
}
