/*
 * Builds a vertical strip mesh along a Curvy spline. Each control point gives a ground vertex and
 * a vertex fenceHeight above it, both in the spline's local space. U runs along the accumulated
 * ground distance and V up the height, both divided by textureUnitSize and shifted by
 * textureUVOffset. Front, back or both faces are emitted according to normalDirection, and the
 * result goes through SetMesh and then the base UpdateMesh.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CurvySplineFenceMaker : CurvySplineMeshMaker {
public float fenceHeight = 1;


[ContextMenu("UpdateMesh")]
public override void UpdateMesh ()
{
CurvySplineCheck();

if( targetMeshFilter == null || targetCurvySpline == null)
return;

targetCurvySpline.Refresh();

if (targetCurvySpline.ControlPointCount < 2) {
Debug.LogError("Point Count Limit Large Than 1");
return;
}

int pointCount = targetCurvySpline.ControlPointCount;
// A closed spline repeats its first point as an extra column, wrapping through % pointCount, so
// the fence closes. Example: 4 closed points give 5 columns and 10 vertices.
int pointRepeat = targetCurvySpline.Closed ? 1 : 0;
Mesh targetMesh = new Mesh();
Vector3[] vertices = new Vector3[(targetCurvySpline.ControlPointCount + pointRepeat) * 2];
Vector2[] uv = new Vector2[vertices.Length];
Vector4[] tangents = new Vector4[vertices.Length];
Vector4 tempTangent = new Vector4(1, 0, 0, 1);
Vector3[] normals = new Vector3[vertices.Length];
Vector3 normalVector = new Vector3(0,1,0);
Vector3  distanceDir = Vector2.zero;
float horizontalOffset = 0;

for(int i=0;i<vertices.Length;i++){
// Even indices are the bottom vertex and odd indices the top vertex of column i/2.
var targetIndex = i / 2;
if(i%2 == 0){
vertices[i] = targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[targetIndex % pointCount].Position);
}else{
vertices[i] = targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[targetIndex % pointCount].Position) + Vector3.up * fenceHeight;
}

if(i == 0){
distanceDir = Vector3.zero;
}else{
distanceDir = vertices[i] - vertices[i-1];
}

if(i % 2 == 0)
{
uv[i].y = 0 + textureUVOffset.y;
}else{
// From bottom to top the step is straight up, so its y equals fenceHeight and V becomes
// fenceHeight / textureUnitSize.y.
uv[i].y = distanceDir.y / textureUnitSize.y + textureUVOffset.y;
}

// Only horizontal distance advances U, so both vertices of a column share the same U. Example:
// columns 2 units apart with textureUnitSize.x = 1 get U values 0 and 2.
distanceDir.y = 0;
horizontalOffset += distanceDir.magnitude / textureUnitSize.x;
uv[i].x = horizontalOffset + textureUVOffset.x;
tangents[i] = tempTangent;
// Every normal points up along local y, whichever faces are built.
normals[i] = normalVector;
}

List<int> triangles = new List<int>();
List<Vector3> normalList = new List<Vector3>();

if( (normalDirection & NormalDirection.Front) != 0){
// The quad between columns k and k+1 becomes triangles (2k, 2k+1, 2k+3) and (2k, 2k+3, 2k+2).
// Example: 3 open points give 2 quads, 4 triangles and 12 indices.
int[] trianglesFront = new int[(targetCurvySpline.ControlPointCount - 1 + pointRepeat) * 2 * 3];
for(int i=0,j = (targetCurvySpline.ControlPointCount - 1 + pointRepeat) * 2;i<j;i++){
var triangleIndex = i / 2;
if(i%2 == 0){
trianglesFront[i * 3] = triangleIndex *2 ;
trianglesFront[i * 3 + 1] = triangleIndex * 2 +1;
trianglesFront[i * 3 + 2] = triangleIndex * 2 +3;
}else{
trianglesFront[i * 3] = triangleIndex *2 ;
trianglesFront[i * 3 + 1] = triangleIndex *2 + 3;
trianglesFront[i * 3 + 2] = triangleIndex *2 + 2;
}
}
triangles.AddRange(trianglesFront);
}

if( (normalDirection & NormalDirection.Back) != 0){
// Same quads with the winding reversed, so these faces show from the opposite side.
int[] trianglesBack = new int[(targetCurvySpline.ControlPointCount - 1 + pointRepeat) * 2 * 3];
for(int i=0,j = (targetCurvySpline.ControlPointCount - 1 + pointRepeat) * 2;i<j;i++){
var triangleIndex = i / 2;
if(i%2 == 0){
trianglesBack[i * 3] = triangleIndex *2 ;
trianglesBack[i * 3 + 1] = triangleIndex * 2 +3;
trianglesBack[i * 3 + 2] = triangleIndex * 2 +1;
}else{
trianglesBack[i * 3] = triangleIndex *2 ;
trianglesBack[i * 3 + 1] = triangleIndex *2 + 2;
trianglesBack[i * 3 + 2] = triangleIndex *2 + 3;
}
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
