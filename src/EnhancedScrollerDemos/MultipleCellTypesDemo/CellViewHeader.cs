/*
 * Shows a header cell's category title in a Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This is a visual representation of the HeaderData. It displays 
    /// a category title.
    /// </summary>
    public class CellViewHeader : CellView
    {
        private HeaderData _headerData;

        public Text categoryText;

        /// <summary>
        /// This setter is used by the _scroller to set the data in
        /// this cell view.
        /// </summary>
        /// <param name="data"></param>
        public override void SetData(Data data)
        {
            // call the base class SetData so the _data field gets set
            base.SetData(data);
            // The as cast yields null for data that is not a HeaderData, and the next line then
            // throws a NullReferenceException. This cell must only receive HeaderData.
            _headerData = data as HeaderData;
            categoryText.text = _headerData.category;

        }
    }
}
