/*
 * On Start and from the context menu, looks up components by the type name in targetTypeName on
 * this object and its children. The first is stored in current and all of them in list, with
 * includeInactive passed to both lookups.
 */
using UnityEngine;
using System.Collections.Generic;

using ExtensityMethodLibrary;

public class DemoScript1 : MonoBehaviour {

	public bool includeInactive;
	public string targetTypeName;
	
	public Component current;
	public List<Component> list = new List<Component>();

	// Use this for initialization
	void Start () {
		GetComponentList();
	}
	[ContextMenu("GetComponentList")]
	public void GetComponentList() {
		current = this.gameObject.GetComponentInChildren(targetTypeName, includeInactive);
		list = this.gameObject.GetComponentsInChildren(targetTypeName, includeInactive);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
