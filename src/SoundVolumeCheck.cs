/*
 * At start, silences this GameObject's AudioSource when the persisted mixer volume in
 * PersistentAudioSettings is 0: it stops playback, turns off looping, mutes it and sets
 * maxDistance to 0.
 */
using UnityEngine;

public class SoundVolumeCheck : MonoBehaviour {
    public AudioSource targetAudioSource;

    public SoundVolumeCheck() {
    }

    public void Reset() {
        Init();
    }

    [ContextMenu("Init")]
    void Init() {
        targetAudioSource = gameObject.GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start () {
        CheckAudioSoundVolume();
	}

    // Update is called once per frame
    void Update () {
		
	}

    [ContextMenu("CheckAudioSoundVolume")]
    public void CheckAudioSoundVolume() {
        // The source is looked up on this GameObject if it was never assigned; if none exists,
        // nothing happens.
        if(targetAudioSource == null) {
            Init();
        }

        if(targetAudioSource != null && DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume == 0) {
            targetAudioSource.maxDistance = 0;
            targetAudioSource.Stop();
            targetAudioSource.loop = false;
            targetAudioSource.mute = true;
        }
    }
}
