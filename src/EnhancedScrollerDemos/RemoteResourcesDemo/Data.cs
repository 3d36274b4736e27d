/*
 * Describes one remote image: where to fetch it and what size to cut it to.
 */
using UnityEngine;

namespace EnhancedScrollerDemos.RemoteResourcesDemo
{
    /// <summary>
    /// This is a very basic data class that holds the url and dimensions.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Width and height in pixels. The width also sets the sprite's pixels per unit.
        /// </summary>
        public Vector2 imageDimensions;
        public string imageUrl;
    }
}
