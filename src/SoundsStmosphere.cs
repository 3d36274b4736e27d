/*
 * Controls bus-stop atmosphere audio. While the door is open, the crowd sound fades up and the
 * playlist music ducks to a fraction of its volume, and both fade back when the door closes.
 * OpenBusDoor saves the music volume and rearms the boarding and alighting sounds; each plays at
 * most once per opening, as two random clips a random delay apart. Fades use unscaled time, so
 * they keep running when the time scale is 0.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;
using DarkTonic.MasterAudio;

public class SoundsStmosphere : MonoBehaviour {

    public float doorOpenHumanSoundVolume;

    public bool isDoorOpen = false;

    public float soundVolumeLerpSpeed;

    public AudioSource humanSounds;

    public Vector2 randomGetOnSoundInterval;

    public bool hasPlayGetOnSound = false;

    public bool hasPlayGetOffSound = false;

    public float getOnDistanceOffset = 1F;

    public float getOffDistanceOffset = 0.5F;


    public int getOnCount = 2;

    public List<AudioSource> getOnBusSounds = new List<AudioSource>();

    public List<AudioSource> useGetOnBusSounds = new List<AudioSource>();

    public int getOffCount = 2;

    public List<AudioSource> getOffBusSounds = new List<AudioSource>();

    public List<AudioSource> useGetOffBusSounds = new List<AudioSource>();

    //flag to control fade effect
    public float fadeOutMusicOldVolume = 1;

    public float fadeOutMusicCurrentVolume = 1;

    public float fadeOutMusicVolumeRatio = 0.25f;

    public float fadeOutMusicTime = 1f;

    public bool fadeOutMusicWhenDoorOpen = true;

    /// <summary>
    /// Each Awake sets this, so it refers to the last instance that woke.
    /// </summary>
    public static SoundsStmosphere Instance = null;

    void Awake()
    {
        Instance = this;
    }
	
	// Use this for initialization
	void Start () {
	    SetMusicVolue(MasterAudio.PlaylistMasterVolume);
	}
	
	// Update is called once per frame
	void Update () {


        if (isDoorOpen)
        {
            // Lerping by speed times frame time eases the volume toward its target; a step of 1 or
            // more reaches the target in one frame.
            humanSounds.volume = Mathf.Lerp(humanSounds.volume, doorOpenHumanSoundVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
        }
        else
        {
            humanSounds.volume = Mathf.Lerp(humanSounds.volume, 0, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
        }

        //lerp fade out for time
        if (fadeOutMusicWhenDoorOpen)
        {
            if (isDoorOpen)
            {
                // For example, a saved volume of 0.8 with a ratio of 0.25 ducks toward 0.2.
                fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume * fadeOutMusicVolumeRatio, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
            }
            else
            {
                fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
            }
            // The playlist volume is overwritten every frame while this option is on, so other
            // changes to it are replaced unless made through SetMusicVolue.
            MasterAudio.PlaylistMasterVolume = fadeOutMusicCurrentVolume;
        }
	}

    public void PlayRandomGetOnSounds()
    {
        if (hasPlayGetOnSound)
        {
            return;
        }
        hasPlayGetOnSound = true;

        Debug.Log("PlayRandomGetOnSounds" + Time.time.ToString());
        PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);
        // The second clip is scheduled with DOTween after a delay drawn from
        // randomGetOnSoundInterval.
        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), delegate
        {

            PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);
        });
    }

    public void PlayRandomSoundInList(ref List<AudioSource> freeList, ref List<AudioSource> usedList)
    {
        // The two lists work as a bag: once every clip has played, the used ones return to the
        // free list, so no clip repeats before all the others have played.
        if (freeList.Count < 1)
        {
            freeList.AddRange(usedList);
            usedList.Clear();
        }

        if (freeList.Count > 0)
        {
            // Random.Range with ints excludes its upper bound, and the modulo maps the wider draw
            // back to a valid index.
            AudioSource sound = freeList[Random.Range(0, freeList.Count * 100) % freeList.Count];
            freeList.Remove(sound);
            usedList.Add(sound);
            sound.Play();
        }
    }

    public void PlayRandomGetOffSounds()
    {
        if (hasPlayGetOffSound)
        {
            return;
        }
        Debug.Log("PlayRandomGetOffSounds" + Time.time.ToString());
        hasPlayGetOffSound = true;
        PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        // Alighting reuses the boarding delay range.
        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), delegate
        {
            PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        });
    }

    public void OpenBusDoor()
    {
        this.hasPlayGetOnSound = false;
        this.hasPlayGetOffSound = false;
        isDoorOpen = true;

        fadeOutMusicOldVolume = MasterAudio.PlaylistMasterVolume;
        fadeOutMusicCurrentVolume = fadeOutMusicOldVolume;
    }

    public void CloseBusDoor()
    {
        isDoorOpen = false;

        // Restores the volume saved by OpenBusDoor.
        MasterAudio.PlaylistMasterVolume = fadeOutMusicOldVolume;
    }

    public void SetMusicVolue(float volume)
    {
        // Setting both the saved and the current volume changes the music level without a fade.
        this.fadeOutMusicOldVolume = volume;
        this.fadeOutMusicCurrentVolume = volume;
    }
}
