/*
 * Moves a progress marker and fills a bar each frame from a Loading object's value. The marker's x
 * is interpolated between two positions recorded through Inspector context menus.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadingPos : MonoBehaviour {
    public Loading loadvulae;
    public float MaxPos;
    public float MinPos;
    public Image schledule;
    public  RectTransform rectpos;
    public void SetPos(float value)
    {
        if(rectpos)
        {
            // Linear mapping: with MinPos 0, MaxPos 400 and value 0.25, x becomes 100. The y
            // position is kept.
            Vector2 pos = new Vector2(MinPos + (MaxPos - MinPos) * value, rectpos.anchoredPosition.y);
            rectpos.anchoredPosition = pos;
        
        }
       
        schledule.fillAmount = value;
    }
	// Update is called once per frame
	void  Update () {

        SetPos(loadvulae.value);
	}
    [ContextMenu("获取MinPos")]
    public void GetCurrentPos()
    {
        // The current anchored x is stored as an endpoint; place the marker first and then run the
        // menu item.
        MinPos = rectpos.anchoredPosition.x;
    }
    [ContextMenu("获取MaxPos")]
    public void GetCurrentPos2()
    {
        MaxPos = rectpos.anchoredPosition.x;
    }
}
