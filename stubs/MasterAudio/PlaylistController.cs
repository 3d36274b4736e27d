// Stand-in for MasterAudio's PlaylistController (Dark Tonic's audio plugin); not that library.
// The one controller, named "PlaylistController", that MasterAudio starts and stops; no music.
namespace DarkTonic.MasterAudio
{
    public class PlaylistController
    {
        public enum PlaylistStates { Stopped, Playing }

        internal PlaylistController() { }

        public PlaylistStates PlaylistState { get; internal set; }

        /// <summary>The playlist last started (null before any).</summary>
        public string PlaylistName { get; internal set; }
    }
}
