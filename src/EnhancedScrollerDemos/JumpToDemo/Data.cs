/*
 * Holds the single string shown in each jump-to demo cell.
 */
using UnityEngine;

namespace EnhancedScrollerDemos.JumpToDemo
{
    /// <summary>
    /// This is a very basic data class that holds a little data.
    /// The demo will display this data in a text field.
    /// </summary>
    public class Data
    {
        public string cellText;
    }
}
