/*
 * Keeps this object at target's position plus offset every frame and creates a rain audio source
 * in Start, made non-spatial with spatialBlend 0.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class weatherFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    public AudioClip rainSoundclip;
    private AudioSource rainaudio;
    void Start()
    {
        rainaudio = RCCCreateAudioSource.NewAudioSource(gameObject, "Rain", 10, 20, 1, rainSoundclip, true, true, false);
        rainaudio.spatialBlend = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = target.position + offset;
        // Rain volume is 1 unless the time scale is 0 or the saved mixer volume is 0; a null mixer
        // volume also counts as audible.
        if (TimeManager.scale != 0f && (PersistentAudioSettings.MixerVolume !=0||PersistentAudioSettings.MixerVolume==null))
        {
            rainaudio.volume = 1;
        }else
        {
            rainaudio.volume = 0;
        }
    }
}
