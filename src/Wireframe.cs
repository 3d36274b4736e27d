/*
 * Shows an on-screen toggle in the bottom-left corner that switches this object's mesh renderer
 * and all child mesh renderers together. On hardware with shader level below 40 the object is
 * deactivated at start.
 */
using UnityEngine;

public class Wireframe : MonoBehaviour
{
	void Start ()
	{
		if (SystemInfo.graphicsShaderLevel < 40)
		{
			gameObject.SetActive( false);
		}
	}

	void OnGUI()
	{					
		Vector2 buttonSize = new Vector2 (180, 16);			
		Vector2 buttonLocation = new Vector2 (10, 10);

		Rect rect = new Rect ();
		rect.size = buttonSize;
		// GUI y is measured from the top, so this puts the 16-pixel-high toggle 10 pixels above
		// the bottom edge.
		rect.position = new Vector2(buttonLocation.x, Screen.height - buttonSize.y - buttonLocation.y);
		
		MeshRenderer m = GetComponent<MeshRenderer> ();
		bool newState = m.enabled;
		newState = GUI.Toggle (rect, newState, "Wireframe");
		if (newState != m.enabled)
		{
			m.enabled = newState;

			MeshRenderer[] allChildren = GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer child in allChildren)
				child.enabled = newState;			
		}

	}
}
