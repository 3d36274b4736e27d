/*
 * Start destroys randomly chosen entries of list. Once ParkOK arrives, Update waits until every
 * remaining entry is inactive, then destroys the parent object, hides the OpenBusDoor2 tween and
 * posts BusPeopleGoInOver.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using DG.Tweening;

public class BusParkMission : MonoBehaviour {

	public List<DancePeople> list;
	public BusRoadInfo info;

	private int nowindex = 0;

	//---detect
	private bool detect;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes 5, so this runs 3 or 4 times.
		for(int i = Random.Range(3,5),j = 0;j < i;j++){
			int index = Random.Range (0, list.Count);
			Destroy (list [index].gameObject);
			list.RemoveAt (index);
		}
	}

	void ParkOK(GameObject obj){
		detect = true;
	}
	void NextPeople(){
	}

	// Update is called once per frame
	void Update () {
		if (!detect) {
			return;
		}
		for(int i = 0;i < list.Count;i++){
			if (list [i].gameObject.activeSelf) {
				return;
			}
		}
		Destroy (transform.parent.gameObject);
		UITween.HideTween ("OpenBusDoor2");

		NotificationCenter.DefaultCenter.PostNotification (this, "BusPeopleGoInOver");
	}
}
