/*
 * Thins out or adds control points on every CurvySpline in results, which Reset fills from this
 * object's children. DecreaseSegmentCount removes interior points that lie nearly on a straight
 * line and close to a neighbour. IncreaseSegmentCount inserts points into gaps that are long
 * compared with maxDistance.
 */
using UnityEngine;


using System.Collections.Generic;

using FluffyUnderware.Curvy;

public class CurvySplineSegmentManager: MonoBehaviour
{
	
	public float maxDistance = 0;
	public float maxAngleOffset = 1f;
	public float minDistance = 10;
	public List<CurvySpline> results = new List<CurvySpline>();

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; the list is rebuilt
	/// from the active child splines.
	/// </summary>
	public void Reset()
	{
		results.Clear();
		results.AddRange(gameObject.GetComponentsInChildren<CurvySpline>());
	}

	[ContextMenu("DecreaseSegmentCount")]
	public void DecreaseSegmentCount()
	{
		for(int i = 0; i < results.Count; i++)
		{
			var spline = results[i];
			if(spline != null)
			{
				CullSegment(ref spline);
			}
		}
	}

	public void CullSegment(ref CurvySpline targetCurvySpline)
	{
		float angle = 0;
		float distance = 0;

		targetCurvySpline.RefreshImmediately(true, true, false);

		// Endpoints are never removed; the count is re-read on each pass because deletions shrink
		// it.
		for(int j = 1; j < targetCurvySpline.ControlPointCount - 1; j++)
		{
			// Angle between the outgoing and incoming segments at point j; 0 means collinear.
			angle = Vector3.Angle(
				targetCurvySpline.ControlPoints[j + 1].position - targetCurvySpline.ControlPoints[j].position, 
				targetCurvySpline.ControlPoints[j].position - targetCurvySpline.ControlPoints[j - 1].position);
			if(angle <= maxAngleOffset)
			{
				distance = Vector3.Distance(targetCurvySpline.ControlPoints[j].position, targetCurvySpline.ControlPoints[j - 1].position);
				if(distance < minDistance)
				{
					targetCurvySpline.Delete(targetCurvySpline.ControlPoints[j]);
					// Steps back so the point that moved into index j is checked as well.
					j--;
				}
				else if(j == (targetCurvySpline.ControlPointCount - 2))
				{
					// At the second-to-last point, a point far from its previous neighbour is
					// still removed when the last point lies closer than minDistance.
					distance = Vector3.Distance(targetCurvySpline.ControlPoints[j + 1].position, targetCurvySpline.ControlPoints[j].position);
					if(distance < minDistance)
					{
						targetCurvySpline.Delete(targetCurvySpline.ControlPoints[j]);
						j--;
					}
				}
			}
		}
	}

	[ContextMenu("IncreaseSegmentCount")]
	public void IncreaseSegmentCount()
	{
		for(int i = 0; i < results.Count; i++)
		{
			var spline = results[i];
			if(spline != null)
			{
				AddSegment(ref spline);
			}
		}
	}

	public void AddSegment(ref CurvySpline targetCurvySpline)
	{
		float distance = 0;

		targetCurvySpline.RefreshImmediately(true, true, false);

		for(int j = 0; j < targetCurvySpline.ControlPointCount - 1; j++)
		{
			distance = Vector3.Distance(targetCurvySpline.ControlPoints[j + 1].position, targetCurvySpline.ControlPoints[j].position);
			// A maxDistance of 0 disables insertion. Gaps of 1.5 to 2 times maxDistance get a
			// midpoint, longer ones a point maxDistance from j. E.g. with maxDistance 10, a gap of
			// 16 gets a point at 8 and a gap of 25 one at 10.
			if(maxDistance > 0 && distance >= maxDistance * 1.5f)
			{
				// The following point is captured before Add so the new point can be placed
				// between j and it.
				CurvySplineSegment nextPoint = targetCurvySpline.ControlPoints[j + 1];
				CurvySplineSegment newPoint = targetCurvySpline.Add(targetCurvySpline.ControlPoints[j], true);
				if(distance >= maxDistance * 2f)
				{
					newPoint.position = targetCurvySpline.ControlPoints[j].position + (nextPoint.position - targetCurvySpline.ControlPoints[j].position).normalized * maxDistance;
				}
				else
				{
					newPoint.position = (nextPoint.position + targetCurvySpline.ControlPoints[j].position)/2;
				}
			}
		}
	}
}
