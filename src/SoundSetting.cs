/*
 * Binds the music and sound toggles to MasterAudio's persistent volumes. Start turns a toggle off
 * when its saved volume is zero, and each handler stores 1 or 0.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class SoundSetting : MonoBehaviour {
	public Toggle music;
	public Toggle sound;
	// Use this for initialization
	void Start () {
		// Only exactly zero turns a toggle off; a saved 0.5 leaves the toggle as set in the scene.
		if(PersistentAudioSettings.MixerVolume == 0.0f)
		{
			sound.isOn = false;
		}
		if(PersistentAudioSettings.MusicVolume == 0.0f)
		{
			music.isOn =false;
		}
	}
	

	public void OnSound(bool ison)
	{
		if (ison)
		{
			PersistentAudioSettings.MixerVolume = 1.0f;
		}
		else
		{
			PersistentAudioSettings.MixerVolume = 0.0f;
		}
	}


	public void OnMusic(bool ison)
	{
		if (ison)
		{
			PersistentAudioSettings.MusicVolume = 1.0f;
		}
		else
		{
			PersistentAudioSettings.MusicVolume = 0.0f;
		}
        // Also passes 1 or 0 to SoundsStmosphere when an instance exists.
        if (SoundsStmosphere.Instance != null)
        {
            SoundsStmosphere.Instance.SetMusicVolue(ison ? 1: 0);
        }
	}
}
