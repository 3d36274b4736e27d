/*
 * Base component that turns a Curvy spline into a mesh on this object's MeshFilter and can mirror
 * that mesh into a MeshCollider. Subclasses override UpdateMesh to build the geometry, pass it to
 * SetMesh, then call the base UpdateMesh, which clears the one-shot refresh flag. Update rebuilds
 * every frame while autoRefresh is set, or once while refresh is set. Start builds the mesh when
 * the filter has none and disables the spline component.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CurvySplineMeshMaker : MonoBehaviour {
public MeshFilter targetMeshFilter;
public CurvySpline targetCurvySpline;
public PointDirectionType pointDirectionType;
public bool autoRefresh = false;
public NormalDirection normalDirection = NormalDirection.Front;
public Vector2 textureUnitSize = Vector2.one;
public Vector2 textureUVOffset = Vector2.zero;
private static string path = string.Empty;
public bool refresh = true;
public bool meshColliderFlag = true;
private Mesh madeMesh;

public Vector3 worldUpDirection{
get {
return targetCurvySpline.transform.up;
}
}

public Vector3 worldRightDirection{
get {
return targetCurvySpline.transform.right;
}
}

public virtual void Reset()
{
GetRequireComponent();
}

[ContextMenu("GetRequireComponent")]
public virtual void GetRequireComponent()
{
if (targetMeshFilter == null || targetMeshFilter.gameObject != gameObject)
targetMeshFilter = gameObject.GetComponent<MeshFilter>();

// Because && binds tighter than ||, the spline is replaced when none is set, or when the set one
// lives on another object and this object has its own.
if (targetCurvySpline == null || targetCurvySpline.gameObject != gameObject && gameObject.GetComponent<CurvySpline>())
targetCurvySpline = gameObject.GetComponent<CurvySpline>();

}

public virtual void Start()
{
if (targetMeshFilter != null && targetMeshFilter.sharedMesh == null && targetMeshFilter.mesh == null)
{
UpdateMesh();
}
if(targetCurvySpline != null){
targetCurvySpline.enabled = false;
}
}

public virtual void Update()
{
if (autoRefresh || refresh)
{
UpdateMesh();
}

}



public virtual void SetMesh(Mesh targetMesh)
{
// Destroys the mesh made on the previous rebuild so repeated rebuilds do not pile up meshes. Only
// a mesh this component made is ever destroyed here.
if (madeMesh != null && madeMesh != targetMesh)
DestroyImmediate(madeMesh);
madeMesh = targetMesh;
targetMeshFilter.mesh = targetMesh;

if (meshColliderFlag)
{
MeshCollider mc = gameObject.GetComponent<MeshCollider>();

if (mc == null)
{
mc = gameObject.AddComponent<MeshCollider>();
}
// The collider takes the filter's sharedMesh, which is the mesh just assigned above.
mc.sharedMesh = targetMeshFilter.sharedMesh;
}
}

public virtual void UpdateMesh()
{
// Subclasses call this last, so a set refresh flag causes exactly one rebuild.
refresh = false;

}

protected void CurvySplineCheck(){
// When the spline lives on another object, this object copies its position, keeping its own
// height, plus its rotation, parent and scale. That way spline-local vertices line up with the
// spline.
if( targetCurvySpline != null && targetCurvySpline.gameObject != gameObject){
Vector3 position = targetCurvySpline.gameObject.transform.position;
position.y = gameObject.transform.position.y;
gameObject.transform.position = position;
gameObject.transform.rotation = targetCurvySpline.gameObject.transform.rotation;
gameObject.transform.parent = targetCurvySpline.gameObject.transform.parent;
gameObject.transform.localScale = targetCurvySpline.gameObject.transform.localScale;
}
}

public Vector3 GetPosition(CurvySpline spline,Transform targetTransform){
	return targetTransform.localPosition;
}

public Vector3 GetWorldPosition(CurvySpline spline,Vector3 segmentPosition){
return spline.transform.TransformPoint(segmentPosition);
}

public Vector3 GetWorldDirection(CurvySpline spline,Vector3 segmentDirection){
return spline.transform.TransformDirection (segmentDirection);
}

public Vector3 GetLocalPosition(CurvySpline spline,Vector3 segmentPosition){
return spline.transform.InverseTransformPoint(segmentPosition);
}

public Vector3 GetLocalDirection(CurvySpline spline,Vector3 segmentDirection){
return spline.transform.InverseTransformDirection (segmentDirection);
}

}
