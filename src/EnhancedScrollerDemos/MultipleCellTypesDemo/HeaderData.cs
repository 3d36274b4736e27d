/*
 * Header entry for the list, holding its category title.
 */
using UnityEngine;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This class extends the base Data class and holds a single string
    /// for the category title.
    /// </summary>
    public class HeaderData : Data
    {
        /// <summary>
        /// Shown as-is by CellViewHeader.
        /// </summary>
        public string category;
    }
}
