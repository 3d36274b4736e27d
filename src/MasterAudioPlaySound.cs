/*
 * Plays the MasterAudio sound group named in audioGroupName whenever PlaySound is called.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MasterAudioPlaySound : MonoBehaviour {

    public string audioGroupName;

    public void PlaySound()
    {
        MasterAudio.PlaySound(audioGroupName);
    }
}
