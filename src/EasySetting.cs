/*
 * Drives a settings panel with sound and music toggles. Each AudioControl shows its On objects and
 * hides its Off objects when open, and does the reverse when closed. Start reads the saved mixer
 * and music volumes from PersistentAudioSettings, and a value of zero starts that toggle closed.
 * OnSound and OnMusic flip a toggle and write a volume of 1 or 0 back.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// 设置器
/// </summary>
public class EasySetting : MonoBehaviour {

    public bool isHide;

    [System.Serializable]
    public class AudioControl
    {
        public GameObject[] On;
        public GameObject[] Off;

        public bool open = true;

        /// <summary>
        /// This applies the current open flag to both object arrays.
        /// </summary>
        public void Check()
        {
            if (open)
            {
                Open();
            }
            else
            {
                Close();
            }
        }

        public void Open()
        {
            for (int i = 0; i < On.Length; i++)
            {
                On[i].SetActive(true);
            }
            for (int i = 0; i < Off.Length; i++)
            {
                Off[i].SetActive(false);
            }
        }

        public void Close()
        {
            for (int i = 0; i < On.Length; i++)
            {
                On[i].SetActive(false);
            }
            for (int i = 0; i < Off.Length; i++)
            {
                Off[i].SetActive(true);
            }
        }
    }

    public AudioControl sound;
    public AudioControl music;

    public RectTransform buttonShowState;

    public bool isActivate; //是否开启状态

    public void OpenSetting()
    {
        // Each call toggles the panel. The x scale of buttonShowState flips between 1 and -1,
        // which mirrors the indicator to show the state.
        isActivate = !isActivate;

        if(isActivate)
        {
            buttonShowState.localScale = new Vector3(1, 1, 1);
            UITween.ShowTween("Setting");
        }
        else
        {
            UITween.HideTween("Setting");

            buttonShowState.localScale = new Vector3(-1 , 1, 1);
        }
    }

	// Use this for initialization
	void Start () {

        // Only an exact zero counts as off; any nonzero saved volume leaves the toggle at its
        // default of open.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.open = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.open = false;
        }

        sound.Check();
        music.Check();
	}

    public void OnSound()
    {
        sound.open = !sound.open;
        if (sound.open)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
        sound.Check();
    }

    public void OnMusic()
    {
        music.open = !music.open;

        if (music.open)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
        music.Check();
    }

   
}
