using UnityEngine;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This is a visual representation of the FooterData. It adds nothing
    /// to the base cell view, so no code is needed in it.
    /// </summary>
    public class CellViewFooter : CellView
    {

    }
}
