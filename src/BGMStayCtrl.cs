/*
 * Starts the named playlist a tenth of a second after the scene begins, unless the single playlist
 * controller is already playing that same playlist.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BGMStayCtrl : MonoBehaviour {

    public string MusicName = "Cover";
    // Use this for initialization
    void Start () {
        Invoke("PlayBGM", 0.1f);
    }

    void PlayBGM()
    {
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(MusicName);
        }

        if (!string.Equals(MasterAudio.OnlyPlaylistController.PlaylistName, MusicName))
            MasterAudio.StartPlaylist(MusicName);
    }
   

}
