/*
 * Collects the world positions of all descendants of this object into StandPoints, run from the
 * editor context menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class StudentsStanPoint : MonoBehaviour
{
    public List<Vector3> StandPoints = new List<Vector3>();

    [ContextMenu("获取子点")]
    public void GetPoints()
    {
        // Skips this object's own Transform and appends without clearing.
        var childs = transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i] != transform)
            {
                StandPoints.Add(childs[i].position);
            }
        }
    }
}
