/*
 * Collects CurvySpline components found under root into childrenSpline, keeping only splines whose
 * direct parent's name contains parentKeyStr.
 */
using UnityEngine;


using System.Collections.Generic;

using FluffyUnderware.Curvy;
using DG.Tweening;
using ExtensityMethodLibrary;

public class CurvySplineSelector : MonoBehaviour 
{
	public Transform root;
	public string parentKeyStr;
	public List<CurvySpline> childrenSpline = new List<CurvySpline>();
	public CurvyInterpolation interpolationType;
	public List<CurvySpline> cloneSplineList = new List<CurvySpline>();

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	[ContextMenu("SearchChildrenSpline")]
	public void SearchChildrenSpline() 
	{
		if(root == null)
		{
			return;
		}
		// Cleared first so repeated searches don't accumulate duplicates.
		childrenSpline.Clear();
		SearchChildrenSpline(root, ref childrenSpline);
	}
	
	//search target component in children recursively
	public void SearchChildrenSpline(Transform target, ref List<CurvySpline> resultList) 
	{
		for(int i = 0; i < target.childCount; i++) 
		{
			Transform child = target.GetChild(i);
			CurvySpline currentChildSpline = child.gameObject.GetComponent<CurvySpline>();
			if(currentChildSpline != null) 
			{
				// The filter tests the parent's name, not the spline object's. A child carrying a
				// spline is not searched further, while other children are searched recursively.
				if(target.name.Contains(parentKeyStr))
				{
					resultList.Add(currentChildSpline);
				}
			} 
			else 
			{
				SearchChildrenSpline(child, ref resultList);
			}
		}
	}
}
