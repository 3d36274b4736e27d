using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
public class GizmoNameLabel : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        
    }
#if UNITY_EDITOR

    private void OnDrawGizmos()
    {
        GUI.color = Color.red;
        
         Handles.Label(transform.position, name);
        GUI.color = Color.white;
    }
#endif
}
