/*
 * Shows one Data entry's text in a scroller cell. SetData copies the text into the label each time
 * the cell is given data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This cell view is used in the simple demo.
    /// </summary>
    public class CellView : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        public Text someTextText;

        /// <summary>
        /// Call this function with the cell data so the cell can
        /// display the appropriate information.
        /// </summary>
        /// <param name="data"></param>
        public void SetData(Data data)
        {
            // someTextText must be assigned in the inspector, or this throws.
            someTextText.text = data.someText;
        }
    }
}
