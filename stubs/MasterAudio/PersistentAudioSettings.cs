// Stand-in for MasterAudio's PersistentAudioSettings (Dark Tonic's audio plugin); not that
// library. The volumes the player chose, kept in PlayerPrefs and read back from there; null
// while never set. Setting the music volume also sets the playlist volume.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class PersistentAudioSettings
    {
        const string MixerVolumeKey = "MA_MixerVolume";
        const string MusicVolumeKey = "MA_MusicVolume";

        public static float? MixerVolume
        {
            get { return Read(MixerVolumeKey); }
            set { Write(MixerVolumeKey, value); }
        }

        public static float? MusicVolume
        {
            get { return Read(MusicVolumeKey); }
            set
            {
                Write(MusicVolumeKey, value);
                if (value.HasValue) MasterAudio.PlaylistMasterVolume = value.Value;
            }
        }

        static float? Read(string key)
        {
            if (!PlayerPrefs.HasKey(key)) return null;
            return PlayerPrefs.GetFloat(key);
        }

        static void Write(string key, float? value)
        {
            if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value);
            else PlayerPrefs.DeleteKey(key);
        }
    }
}
