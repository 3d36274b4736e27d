/*
 * Plays the named sound when the object starts and stops every instance of it when the object is
 * disabled.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SceneSoundPlay : MonoBehaviour {
    public string soundName = "Water_OceanLoop";
	// Use this for initialization
	void Start () {
        MasterAudio.PlaySound(soundName);
    }
	
	void OnDisable () {
        MasterAudio.StopAllOfSound(soundName);
    }
}
