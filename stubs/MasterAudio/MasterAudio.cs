// Stand-in for MasterAudio (Dark Tonic's audio plugin, DarkTonic.MasterAudio); not that library.
// No sound: it keeps the playlist state of its one playlist controller and the playlist volume.
// Host.Reset clears it.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// Only the playlist state is kept: PlaySound, PlaySound3DAtVector3 and StopAllOfSound have
    /// empty bodies here, unlike the plugin, which plays or stops the named sound. A controller
    /// name other than "PlaylistController" is logged as not found and ignored.
    /// </summary>
    public static class MasterAudio
    {
        const string ControllerName = "PlaylistController";

        static readonly PlaylistController controller = new PlaylistController();
        static float playlistMasterVolume = 1f;

        static MasterAudio()
        {
            Host.Resetting += Clear;
        }

        static void Clear()
        {
            controller.PlaylistState = PlaylistController.PlaylistStates.Stopped;
            controller.PlaylistName = null;
            playlistMasterVolume = 1f;
        }

        public static PlaylistController OnlyPlaylistController { get { return controller; } }

        public static float PlaylistMasterVolume
        {
            get { return playlistMasterVolume; }
            set { playlistMasterVolume = value; }
        }

        public static void PlaySound(string sType)
        {
        }

        public static void PlaySound3DAtVector3(string sType, Vector3 sourcePosition)
        {
        }

        public static void StopAllOfSound(string sType)
        {
        }

        public static void StartPlaylist(string playlistName)
        {
            controller.PlaylistName = playlistName;
            controller.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }

        public static void StartPlaylist(string playlistControllerName, string playlistName)
        {
            if (Known(playlistControllerName)) StartPlaylist(playlistName);
        }

        public static void StopPlaylist(string playlistControllerName)
        {
            if (Known(playlistControllerName)) controller.PlaylistState = PlaylistController.PlaylistStates.Stopped;
        }

        static bool Known(string playlistControllerName)
        {
            if (playlistControllerName == ControllerName) return true;
            Debug.LogError("Could not find Playlist Controller '" + playlistControllerName + "'.");
            return false;
        }
    }
}
