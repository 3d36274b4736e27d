/*
 * Shows the completed and total node counts as "current/total" in a text. SumNode raises the total
 * and NodeChange raises the completed count, and each refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NodeCalculate : MonoBehaviour {
    private static NodeCalculate _instance;
    private int sum;
    public int currnum;
    public Text showtext;
    public static NodeCalculate GetInstance
    {
        get
        {
            if (_instance == null)
            {
                // Searches the scene on first access and caches the result. If no instance exists
                // it returns null and searches again on the next access.
                _instance = FindObjectOfType<NodeCalculate>();
            }
            return _instance;
        }
    }

    private void Start()
    {
        UpdateShowNode();
    }

    //设置总数+1
    public void SumNode()
    {
        sum++;
        UpdateShowNode();
    }
    //设置当前完成数
    public void NodeChange()
    {
        currnum++;
        UpdateShowNode();
    }

    //刷新UI
    public void UpdateShowNode()
    {
        showtext.text = currnum + "/" + sum;
    }
}
