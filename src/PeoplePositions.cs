/*
 * Hands out random free spots for people getting in and for people getting off. Each chosen
 * Transform moves from its empty list to the matching used list, so it is not handed out twice.
 */
using UnityEngine;
using System.Collections.Generic;
public class PeoplePositions : MonoBehaviour {

    public List<Transform> emptyGetInPosition = new List<Transform>();
    public List<Transform> usedGetInPositionList = new List<Transform>();

    public List<Transform> emptyGetOffPosition = new List<Transform>();
    public List<Transform> usedGetOffPositionList = new List<Transform>();

    // Use this for initialization
    void Start () {
        // Hides the spot markers at start; their Transforms are still returned as positions.
        for (int i = 0; i < emptyGetInPosition.Count; i++)
        {
            emptyGetInPosition[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < emptyGetOffPosition.Count; i++)
        {
            emptyGetOffPosition[i].gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {

	}


    public Transform RandomGetInPosition()
    {
        // Returns null once every get-in spot has been used.
        Transform resultTransform = null;

        if(emptyGetInPosition.Count>0)
        { resultTransform = emptyGetInPosition[RandomEmptyIndex(emptyGetInPosition)];

            UsePosiiton(resultTransform, ref emptyGetInPosition, ref usedGetInPositionList);
        }

        return resultTransform;
    }

    public Transform RandomGetOffPosition()
    {
        Transform resultTransform = null;

        if (emptyGetOffPosition.Count > 0)
        {
            resultTransform = emptyGetOffPosition[RandomEmptyIndex(emptyGetOffPosition)];

            UsePosiiton(resultTransform, ref emptyGetOffPosition, ref usedGetOffPositionList);
        }

        return resultTransform;
    }

    public int RandomEmptyIndex(List<Transform> emptyPositionList)
    {
        if (emptyPositionList.Count <= 0) return -1;
        // Range(0, Count*100) % Count still yields 0 to Count-1; e.g. Count 3 draws from 0..299,
        // and each remainder comes up 100 times.
        return Random.Range(0, emptyPositionList.Count * 100) % emptyPositionList.Count;
    }

    /// <summary>
    /// The lists are passed by ref but only changed, never reassigned. The Contains checks make
    /// repeat calls harmless, so a Transform never appears twice in the used list.
    /// </summary>
    public Transform UsePosiiton(Transform targetTransform, ref List<Transform> emptyPositionList, ref List<Transform> usedPosition)
    {
        if (emptyPositionList.Contains(targetTransform)) emptyPositionList.Remove(targetTransform);

        if (!usedPosition.Contains(targetTransform)) usedPosition.Add(targetTransform);

        return targetTransform;
    }
}
