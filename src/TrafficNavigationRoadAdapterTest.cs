/*
 * Inspector component holding a target transform, a spline and fields for a nearest tf, segment
 * and point; its Start method is empty, so nothing is computed here.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using UnityEngine.UI;

public class TrafficNavigationRoadAdapterTest : MonoBehaviour {

    public Transform targetPoint;

    public CurvySpline path;

    public float nearstTf;
    public CurvySplineSegment segmentPoint;
    //生成片段的法段
    public int segmentCount = 8;

    public Vector3 nearstPoint=Vector3.zero;



	// Use this for initialization
	void Start () {
	
	}

}
