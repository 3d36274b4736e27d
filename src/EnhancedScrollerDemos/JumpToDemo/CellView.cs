/*
 * Shows one Data entry's text in the jump-to demo's cell. SetData overwrites the label each time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.JumpToDemo
{
    /// <summary>
    /// This cell view is used in the JumpTo demo.
    /// </summary>
    public class CellView : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        public Text cellText;

        /// <summary>
        /// Call this function with the cell data so the cell can
        /// display the appropriate information.
        /// </summary>
        /// <param name="data"></param>
        public void SetData(Data data)
        {
            // A null cellText leaves the label empty.
            cellText.text = data.cellText;
        }
    }
}
