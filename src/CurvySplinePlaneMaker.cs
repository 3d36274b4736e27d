/*
 * Builds a flat polygon mesh from a Curvy spline's control points as a triangle fan around the
 * first point, in the spline's local space. UVs project local x and z, divided by textureUnitSize,
 * plus textureUVOffset.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CurvySplinePlaneMaker : CurvySplineMeshMaker {


[ContextMenu("UpdateMesh")]
public override void UpdateMesh ()
{
CurvySplineCheck();

if( targetMeshFilter == null || targetCurvySpline == null)
return;
targetCurvySpline.Refresh();

// Three points are the minimum for one fan triangle.
if (targetCurvySpline.ControlPointCount < 3) {
Debug.LogError("Point Count Limit Large Than 2");
return;
}
Mesh targetMesh = new Mesh();
	Vector3[] vertices = new Vector3[targetCurvySpline.ControlPointCount];
	Vector2[] uv = new Vector2[vertices.Length];
	Vector4[] tangents = new Vector4[vertices.Length];
	Vector4 tempTangent = new Vector4(1, 0, 0, 1);
	Vector3[] normals = new Vector3[vertices.Length];
	// Normals point up whenever Front is set and down only for Back alone, so with both flags set
	// every normal still points up.
	Vector3 normalVector = (normalDirection & NormalDirection.Front) != 0 ? new Vector3(0,1,0) : new Vector3(0,-1,0);
	for(int i=0;i<vertices.Length;i++){
			vertices[i] = targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[i].Position);
			uv[i] = new Vector2(vertices[i].x / textureUnitSize.x, vertices[i].z / textureUnitSize.y) + textureUVOffset;
			tangents[i] = tempTangent;
			normals[i] = normalVector;
	}

	List<int> triangles = new List<int>();
	List<Vector3> normalList = new List<Vector3>();

	if( (normalDirection & NormalDirection.Front) != 0){
		int[] trianglesFront = new int[(vertices.Length-2) * 3] ;
			// Fan triangle i is (0, i+1, i+2). Example: 5 points give 3 triangles and 9 indices.
			for(int i=0;i<vertices.Length - 2;i++){
		                   trianglesFront[i * 3] = 0;
		                   trianglesFront[i * 3 + 1] = i+1;
		                   trianglesFront[i * 3 + 2] = i + 2;
		                }
		triangles.AddRange(trianglesFront);
	}

	if( (normalDirection & NormalDirection.Back) != 0){
		int[] trianglesBack = new int[(vertices.Length -2) * 3];
			for(int i=0;i<vertices.Length - 2;i++){
		                   // Same fan with the winding reversed so the back side is visible.
		                   trianglesBack[i * 3] = i + 2;
		                   trianglesBack[i * 3 + 1] = i+1;
		                   trianglesBack[i * 3 + 2] = 0;
		                }
		triangles.AddRange(trianglesBack);
	}

	normalList.AddRange(normals);

	targetMesh.vertices = vertices;
	targetMesh.uv = uv;
	targetMesh.tangents = tangents;
	targetMesh.triangles = triangles.ToArray();
	targetMesh.normals = normalList.ToArray();
	SetMesh(targetMesh);
	base.UpdateMesh();
}
}
