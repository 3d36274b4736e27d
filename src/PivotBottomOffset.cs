/*
 * Measures how far a mesh extends below its object's origin and shifts the object vertically
 * through a TransformAdjust component. CaculateOffset must run first to fill lowest and offset,
 * which the move commands then read.
 */
using System.Collections.Generic;
using UnityEngine;

public class PivotBottomOffset : MonoBehaviour
{
    public float offset;
    public float lowest;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    [ContextMenu("CaculateOffset")]
    public void CaculateOffset()
    {
        MeshFilter  meshFilter = gameObject.GetComponent<MeshFilter>();
        List<Vector3> positions = new List<Vector3>();
        positions.AddRange(meshFilter.sharedMesh.vertices);
        // Vertex positions are mesh-local, so lowest ignores the object's scale and rotation. An
        // empty mesh leaves it at float.MaxValue.
        lowest = float.MaxValue;
        for (int i = 0; i < positions.Count; i++)
        {
            if (positions[i].y < lowest)
            {
                lowest = positions[i].y;
            }
        }
        offset = gameObject.transform.position.y - lowest;
    }
    [ContextMenu("MoveOffset")]
    public void MoveOffset()
    {
        MoveTargetOffset(offset); 
       
    }
    [ContextMenu("MoveLower")]
    public void MoveLower()
    {
        MoveTargetOffset(lowest);

    }

    [ContextMenu("SetGroudPosition")]
    public void SetGroudPosition()
    {
        // Adds -y - lowest. At y 2 with lowest -0.5 that is -1.5, leaving y at 0.5, so at unit
        // scale the mesh bottom meets world height 0.
        MoveTargetOffset(-transform.position.y -lowest);

    }

    public void MoveTargetOffset(float targetOffset )
    {
        TransformAdjust transformAdjust = gameObject.GetComponent<TransformAdjust>();
        if (transformAdjust == null)
        {
            transformAdjust = gameObject.AddComponent<TransformAdjust>();
        }
        transformAdjust.targetSpace = TransformAdjustSpace.World;
        transformAdjust.targetProperties = TransformProperties.Position;
        transformAdjust.targetCaculation = TransformAdjustCalculation.Addition;
        transformAdjust.adjustValue = Vector3.up * targetOffset;
        transformAdjust.Adjust();
    }
}
