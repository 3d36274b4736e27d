using UnityEngine;

public class CameraSpcData : MonoBehaviour {

	public string[] list;

	// Use this for initialization
	void Awake () {
	
	}
}
