using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class FinishSchoolAnimationPoint : MonoBehaviour {
	public GameObject lodSourceObject;
	public LPCameraTween cameraTween;
	public Camera targetCamera;
	public List<Transform> studentPosition = new List<Transform>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ToggleLodSouceObject(bool flag) {
		if(lodSourceObject != null) {
			lodSourceObject.gameObject.SetActive(flag);
		}
	}

}
