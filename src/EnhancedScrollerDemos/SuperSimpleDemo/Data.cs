/*
 * Holds the single string that the simple demo's cell shows.
 */
using UnityEngine;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This is a very basic data class that holds a little data.
    /// The demo will display this data in a text field.
    /// </summary>
    public class Data
    {
        public string someText;        
    }
}
