/*
 * Places the active children of a root transform in a grid of columnCount by rowCount cells per
 * layer, stacking further layers along y. When the flag is set, it redoes the layout automatically
 * in edit mode whenever the settings or the number of active children change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridSetPosition : MonoBehaviour {

    public Transform targetRoot;

    public Vector3 startPosition = Vector3.zero;
    public Vector3 offset = new Vector3(10, 0, 10);
    public int columnCount = 5;
    public int rowCount = 5;
    public bool ignoreHeight;

    /// <summary>
    /// These fields hold the settings of the last layout; because oldcolumnCount starts at 0, the
    /// first check reports a change when the default column count is used.
    /// </summary>
    private Vector3 oldStartPosition = Vector3.zero;
    private Vector3 oldOffset = Vector3.zero;
    private int oldcolumnCount = 0;
    private int oldRowCount = 5;

    public bool executeInEditModeFlag;

    public int activeCount;

	void Reset () {
        targetRoot = this.transform;
    }
	
	void Start () {
	    
	}

    void Update()
    {
        if(executeInEditModeFlag && CheckNeedSortPosition())
        {
            SortPosition();
        }
    }

    public bool CheckNeedSortPosition ()
    {
        if(targetRoot == null)
        {
            return false;
        }
        
        if(startPosition != oldStartPosition ||
            offset != oldOffset ||
            columnCount != oldcolumnCount ||
            rowCount != oldRowCount ||
            activeCount != GetActiveCount(targetRoot))
        {
            return true;
        }
        return false;
    }


    [ContextMenu("SortPosition")]
    public void SortPosition()
    {
        oldStartPosition = startPosition;
        oldOffset = offset;
        Vector3 tempPosition = Vector3.zero;
        this.activeCount = GetActiveCount(targetRoot);
        oldcolumnCount = columnCount;
        oldRowCount = rowCount;
        int currentActiveIndex = 0;
        for (int i = 0; i < targetRoot.childCount; i++)
        {
            // Inactive children are skipped: they keep their positions and do not take up a cell.
            if (targetRoot.GetChild(i).gameObject.activeSelf)
            {
                // The column is index % columnCount (x), the row is the index within its layer
                // divided by columnCount (z), and the layer is index / (rowCount*columnCount) (y).
                // For example, with 5x5 and offset (10,0,10), index 27 is column 2, row 0, layer
                // 1, which gives (20, 0, 0) plus startPosition. Both counts must be nonzero, since
                // integer division by zero throws.
                tempPosition = new Vector3(offset.x * (currentActiveIndex % columnCount), 
                    offset.y * (currentActiveIndex / (rowCount *columnCount)), 
                    offset.z * ((currentActiveIndex % (rowCount * columnCount)) / columnCount)) + startPosition;
                if(ignoreHeight)
                {
                    tempPosition.y = targetRoot.GetChild(i).localPosition.y;
                }
                targetRoot.GetChild(i).localPosition = tempPosition;
                currentActiveIndex ++;
            }
        }
    }


    int GetActiveCount(Transform root)
    {
        int result = 0;
        for (int i = 0; i < root.childCount; i++)
        {
            if (root.GetChild(i).gameObject.activeSelf)
            {
                result++;
            }
        }
        return result;
    }
}
