/*
 * Row entry for the list, holding a player's name, avatar path and high score.
 */
using UnityEngine;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This class extends the base Data class and holds information
    /// about a person.
    /// </summary>
    public class RowData : Data
    {
        public string userName;

        /// <summary>
        /// Path given to Resources.Load.
        /// </summary>
        public string userAvatarSpritePath;

        public ulong userHighScore;
    }
}
