/*
 * Base for the header, row and footer cells. It keeps the Data a cell was last given, so
 * subclasses that override SetData can share it.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This is the base class for our cell views that other cell types inherit from.
    /// It allows us to have a generic list of cell views that we can work with that
    /// all have a similar set of data.
    /// </summary>
    public class CellView : EnhancedScrollerCellView
    {
        /// <summary>
        /// Set only through SetData. It stays null until then.
        /// </summary>
        protected Data _data;

        /// <summary>
        /// Sets the data for our base cell type.
        /// </summary>
        /// <param name="data">Data.</param>
        public virtual void SetData(Data data)
        {
            // Overrides must call this first so _data stays current.
            _data = data;
        }
    }
}
