/*
 * Switches every AudioSource under this object on or off. This happens on the "CloseAudioSource"
 * and "OpenAudioSource" notifications, and once, one second after Start, depending on whether
 * MasterAudio's saved mixer volume is 0.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

public class SoundOpenClose : MonoBehaviour
{
    public List<AudioSource> audioSource;
    public List<float> audioSourceValue;
    
    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "CloseAudioSource");
        NotificationCenter.DefaultCenter.AddObserver(this, "OpenAudioSource");
        SearchAudioSources();
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            Invoke("CloseAudioSource", 1);
        }
            else
        {
            Invoke("OpenAudioSource", 1);
        }
    }

    public void SearchAudioSources()
    {
        var list = transform.GetComponentsInChildren<AudioSource>();
        audioSource.Clear();
        audioSource.AddRange(list);
    }

    [ContextMenu("CloseAudioSource")]
    public void CloseAudioSource()
    {
        // Rescans first so sources added since the last scan are disabled too.
        SearchAudioSources();
        for (int i = 0; i < audioSource.Count; i++)
        {
            audioSource[i].enabled = false;
        }
    }

    [ContextMenu("OpenAudioSource")]
    public void OpenAudioSource()
    {
        for (int i = 0; i < audioSource.Count; i++)
        {
            // Open uses the stored list without rescanning and skips entries whose objects were
            // destroyed.
            if (audioSource[i] != null)
            {
                audioSource[i].enabled = true;
            }
        }
    }
}
