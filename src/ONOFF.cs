/*
 * Each frame, shows the on image and hides the off image while the Toggle on this object is on,
 * and the reverse otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class ONOFF : MonoBehaviour {
	public Image on;
	public Image off;
	Toggle toggle;

	// Use this for initialization
	void Start () {
		toggle = GetComponent<Toggle> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (toggle.isOn) {
			on.enabled = true;
			off.enabled = false;
		} else {
			on.enabled = false;
			off.enabled = true;
		}

	}
}
