using UnityEngine;
using DG.Tweening;
using FluffyUnderware.Curvy;
using ExtensityMethodLibrary;

public class CurvySplineRoadMaker : CurvySplineMeshMaker {
	public float roadWidth = 12;
	public SectionVerticeUvMode uvMode = SectionVerticeUvMode.ControlPointPosition;
	
}
