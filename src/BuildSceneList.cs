/*
 * Unity component that only holds a list of strings, editable in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildSceneList : MonoBehaviour
{
	public List<string> nameList = new List<string>();
}
