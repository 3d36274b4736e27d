/*
 * Draws one indicator dot per page of selector and marks the current one. Start clears the list
 * and delays Creat by 0.1 seconds, after which Creat builds the dots under this object and lays
 * them out. Each frame, every dot gets noChoosePoint and the dot at selector.nowPage gets
 * choosePoint. Positions are recomputed each frame only when freashPositionInRuntime is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PagePoint1 : MonoBehaviour {
    public List<Image> points = new List<Image>();

    public Sprite choosePoint;
    public Sprite noChoosePoint;
    public float xDistance = 10f;
    public float yDistance;
    public Vector2 positionOffset;

    public PageSelect selector;
    public bool freashPositionInRuntime = false;

	// Use this for initialization
	void Start () {
        points.Clear();
        Invoke("Creat", 0.1f);
	}
    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
                Destroy(points[i].gameObject);
        }
        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject point = new GameObject();
            // The dot starts at zero size; SetNativeSize in FreashPoint later sizes it from its
            // sprite.
            point.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            point.name = "point" + i;
            point.transform.SetParent(this.transform);
            point.transform.localScale = Vector3.one;
            points.Add(point.GetComponent<Image>());
        }
        FreashPosition();
    }
    void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Dot i sits at (i*xDistance, i*yDistance) plus positionOffset, so with xDistance 10
            // and yDistance 0, dot 3 is 30 units along x.
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + this.positionOffset;
        }
    }

    void FreashPoint()
    {
        // Before Creat runs the list is empty and nothing is drawn. Once dots exist,
        // selector.nowPage must be a valid index into them.
        if (points.Count != 0)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i].sprite = noChoosePoint;
                points[i].SetNativeSize();
            }
            points[selector.nowPage].sprite = choosePoint;
            points[selector.nowPage].SetNativeSize();
        }
    }
    // Update is called once per frame
    void Update () {

        if (freashPositionInRuntime)
            FreashPosition();

        FreashPoint();

	}
}
