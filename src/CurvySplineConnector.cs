/*
 * Merges CurvySpline pieces whose end points lie within connectMaxOffset of each other into longer
 * splines, destroying the absorbed pieces. ConnectCurvySplines walks sourceSplineList and calls
 * SearchConnectableSpline to find a partner for each entry, by the end-pairing rule in
 * targetConnectType. AddConnectSpline then appends the partner's control points onto the surviving
 * spline. The matched piece's GameObject is destroyed, and the same index is examined again so
 * that one spline can absorb several neighbours in turn.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using FluffyUnderware.Curvy;

public class CurvySplineConnector :MonoBehaviour {
public CurvySplineConnectorType targetConnectType = CurvySplineConnectorType.LastConnectFirst;
public float connectMaxOffset = 0.5f;
public bool ignoreHeighOffset = true;
public bool combineTheTwoConnectPointToOnePoint = true;
public List<CurvySpline> sourceSplineList = new List<CurvySpline>();
public List<CurvySpline> resultSplineList = new List<CurvySpline>();
/// <summary>
/// Editor Reset hook that appends every CurvySpline found on this object and its children, so a
/// repeated Reset can list the same spline more than once.
/// </summary>
public void Reset(){
sourceSplineList.AddRange(gameObject.GetComponentsInChildren<CurvySpline>());
}
[ContextMenu("ConnectCurvySplines")]
public void ConnectCurvySplines(){
for(int i=0;i<sourceSplineList.Count;i++){
if(sourceSplineList[i] == null) continue;
var connectSpline = SearchConnectableSpline(sourceSplineList[i],sourceSplineList,targetConnectType);
var basicSpline = sourceSplineList[i];
if(connectSpline != null){
// For LastConnectFirst the found spline is always appended to the current one. For the other
// modes, the spline with more control points absorbs the other, and a tie goes to the current one.
// Example: current has 3 points and the found one has 5 under LastConnectLast, so the current
// spline is merged into the found one and destroyed.
if(basicSpline.ControlPoints.Count >= connectSpline.ControlPoints.Count || (targetConnectType == CurvySplineConnectorType.LastConnectFirst)){
      AddConnectSpline(ref basicSpline, ref connectSpline,combineTheTwoConnectPointToOnePoint ,targetConnectType);
      connectSpline.gameObject.DestroyObject();

}else{
      AddConnectSpline(ref connectSpline, ref basicSpline ,combineTheTwoConnectPointToOnePoint,targetConnectType);
      basicSpline.gameObject.DestroyObject();
}
// Step back so the same list slot is searched again, letting the grown spline pick up a further
// neighbour.
i--;
}
}
ExtensityMethod.ClearNullItem(ref sourceSplineList);
}

/// <summary>
/// Copies additionConnectSpline's control points onto target. With ignoreFirstPoint, the point that
/// sits on the joint is skipped so the joint is not doubled.
/// </summary>
public void AddConnectSpline(ref CurvySpline target,ref CurvySpline additionConnectSpline,bool ignoreFirstPoint, CurvySplineConnectorType connectType = CurvySplineConnectorType.LastConnectFirst){
if(additionConnectSpline == null) return;
List<Vector3> additionPointList = new List<Vector3>();
if(connectType == CurvySplineConnectorType.LastConnectFirst){
for(int i=0;i<additionConnectSpline.ControlPointCount;i++){
if(ignoreFirstPoint && i==0) continue;
// Converted to target's local space because CurvySpline.Add takes local positions.
additionPointList.Add(target.transform.InverseTransformPoint(additionConnectSpline.ControlPoints[i].position));
}
target.Add(additionPointList.ToArray());
}
if(connectType == CurvySplineConnectorType.FirstConnectFirst){
for(int i=0;i<additionConnectSpline.ControlPointCount;i++){
if(ignoreFirstPoint && i==0) continue;
additionPointList.Add(additionConnectSpline.ControlPoints[i].position);
// Creates one new control point per copied point and assigns it the world position directly.
var insertPoint = target.InsertBefore(null);
insertPoint.position = additionConnectSpline.ControlPoints[i].position;
}
target.Refresh();
}
// Walks the added spline backwards so its last point meets target's last point. The skipped point
// here is therefore its final control point.
if(targetConnectType == CurvySplineConnectorType.LastConnectLast){
for(int i=additionConnectSpline.ControlPointCount-1;i>=0;i--){
if(ignoreFirstPoint && i==additionConnectSpline.ControlPointCount-1) continue;
	additionPointList.Add(target.transform.InverseTransformPoint(additionConnectSpline.ControlPoints[i].position));
}
target.Add(additionPointList.ToArray());
}
}

/// <summary>
/// Returns the first spline in searchList whose chosen end lies within connectMaxOffset of target's
/// chosen end, or null if none is close enough. Example with ignoreHeighOffset: ends at (0,0,0) and
/// (0.3,2,0.3) have a flattened distance of about 0.42, which is under 0.5 and so matches.
/// </summary>
public CurvySpline SearchConnectableSpline(CurvySpline target,List<CurvySpline> searchList,CurvySplineConnectorType connectType = CurvySplineConnectorType.LastConnectFirst){
CurvySpline returnSpline = null;
// Refreshed first so the first and last visible control points reflect the current geometry.
target.RefreshImmediately(true,true);
Vector3 distanceTempVector3 = Vector3.zero;
Transform compareTargetPosition = target.LastVisibleControlPoint.transform;
if(connectType == CurvySplineConnectorType.LastConnectFirst){
for(int i=0;i<searchList.Count;i++){
if(searchList[i] == null || searchList[i] == target) continue;
searchList[i].RefreshImmediately(true,true);
distanceTempVector3 = compareTargetPosition.position - searchList[i].FirstVisibleControlPoint.transform.position;
// Dropping y compares only the XZ distance, so pieces at different heights can still join.
if(ignoreHeighOffset)distanceTempVector3.y = 0;
if( distanceTempVector3.magnitude < connectMaxOffset){
returnSpline = searchList[i];
Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
break;
}
}
}

if(connectType == CurvySplineConnectorType.LastConnectLast){
compareTargetPosition = target.LastVisibleControlPoint.transform;
for(int i=0;i<searchList.Count;i++){
if(searchList[i] == null || searchList[i] == target) continue;
searchList[i].RefreshImmediately(true,true);
distanceTempVector3 = compareTargetPosition.position - searchList[i].LastVisibleControlPoint.transform.position;
if(ignoreHeighOffset)distanceTempVector3.y = 0;
if( distanceTempVector3.magnitude < connectMaxOffset){
returnSpline = searchList[i];
Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
break;
}
}
}

if(connectType == CurvySplineConnectorType.FirstConnectFirst){
compareTargetPosition = target.FirstVisibleControlPoint.transform;
for(int i=0;i<searchList.Count;i++){
if(searchList[i] == null || searchList[i] == target) continue;
searchList[i].RefreshImmediately(true,true);
distanceTempVector3 = compareTargetPosition.position - searchList[i].FirstVisibleControlPoint.transform.position;
if(ignoreHeighOffset)distanceTempVector3.y = 0;
if( distanceTempVector3.magnitude < connectMaxOffset){
returnSpline = searchList[i];
Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
break;
}
}
}
// Null also results when connectType matches none of the three handled cases.
return returnSpline;
}


}
