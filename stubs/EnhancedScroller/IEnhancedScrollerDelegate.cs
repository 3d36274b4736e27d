// Stand-in for the EnhancedScroller plugin's delegate interface (EnhancedUI.EnhancedScroller); not
// that library. The scroller asks it for the number of cells, their sizes and their views.
namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);

        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }
}
