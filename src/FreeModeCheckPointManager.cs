/*
 * Keeps one check point marker at the listed point nearest the player, moving or re-creating it
 * every frame. When a TriggerCheckPoint notification arrives, the point goes into a short history
 * and the user is paid freeModeCheckPointReward. The marker is then destroyed and placed anew.
 * Points in the history are skipped, so the marker does not return to a just-used spot. single
 * exposes the instance set in Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FreeModeCheckPointManager : MonoBehaviour {

	public Transform player;
	//count how many check point has been triggered
	public int triggerInCount = 0;
	public static FreeModeCheckPointManager single = null;
	
	//point prefab
	public GameObject freeModeCheckPointPrefab;
	//all the check point paraent position
	public Transform pointPositionParent;
	//singleton current check point object
	public GameObject currentCheckPoint;
	//the current check point
	public Transform currentNearstPoint;
	//save current check point position in this list
	public List<Transform> allPointList = new List<Transform>();

	//check conflict of two points
	public int checkConflictCount = 2;
	/// <summary>
	/// Most recently triggered points, oldest first, capped at checkConflictCount entries.
	/// </summary>
	public List<Transform> conflictPointPosition = new List<Transform>();

	// Use this for initialization
	void Start () {
		single = this;
		// Clamped so the history length is at least one.
		if(checkConflictCount < 1) {
			checkConflictCount = 1;
		}
		NotificationCenter.DefaultCenter.AddObserver(this, "TriggerCheckPoint");
	}
	
	// Update is called once per frame
	void Update () {
		// The player is picked up lazily from CarParkGameRule once its car exists.
		if(player == null && CarParkGameRule.single != null && CarParkGameRule.single.userCar != null) {
			player = CarParkGameRule.single.userCar.transform;
		}
		SearchNearstPoint();
	}

	[ContextMenu("GetAllPointPosition")]
	public void GetAllPointPosition() {
		if(pointPositionParent != null) {
			allPointList.Clear();
			for (int i = 0; i < pointPositionParent.childCount; i++)
			{
				allPointList.Add(pointPositionParent.GetChild(i));
			}
		}
	}

	public void TriggerCheckPoint(NotificationCenter.Notification note) {
		// Only a point not already in the history pays out, so a repeated notification for the
		// same point is ignored.
		if(AddToConflict(currentNearstPoint)) {
			if(currentCheckPoint != null) {
				triggerInCount ++;
				Main.Sington().GetUserData().money += Main.Sington().GetUserData().freeModeCheckPointReward;
				Destroy(currentCheckPoint);
				currentCheckPoint = null;
				SearchNearstPoint();
			}
		}
	}

	//search nearst point from all point positions
	private void SearchNearstPoint() {
		if(player == null) {
			currentNearstPoint = null;
		} else {
			currentNearstPoint = SearchNearstPoint(player.position);
			CreateNearstCheckPoint(currentNearstPoint);
		}
	}

	public Transform SearchNearstPoint(Vector3 position) {
		var nearstPoint = null as Transform;
		var distanceOffset = Vector3.zero;
		var minDistance = float.MaxValue;
		for (int i = 0; i < allPointList.Count; i++)
		{
			distanceOffset = allPointList[i].transform.position - position;
			// Linear scan; ties keep the earlier point, and an empty list returns null.
			if(distanceOffset.magnitude < minDistance) {
				minDistance = distanceOffset.magnitude;
				nearstPoint = allPointList[i];
			}
		}
		return nearstPoint;
	}

	public void CreateNearstCheckPoint(Transform point) {
		// A point in the history gets no marker, so after a trigger no marker exists until the
		// nearest point is one outside the history.
		if(point == null || conflictPointPosition.Contains(point)) {
			return;
		}
		if(currentCheckPoint == null) {
			currentCheckPoint = Instantiate(freeModeCheckPointPrefab);
			currentCheckPoint.transform.parent = transform;
		}
		if(currentCheckPoint != null) {
			currentCheckPoint.transform.position = point.transform.position;
		}
	}

	public bool AddToConflict(Transform point) {
		bool createState = false;
		if(!conflictPointPosition.Contains(point)) {
			conflictPointPosition.Add(point);
			createState = true;
		}
		// E.g. with checkConflictCount 2, after A, B and C the history is [B, C], so A is eligible
		// again.
		if(createState && conflictPointPosition.Count > checkConflictCount && conflictPointPosition.Count > 1) {
			conflictPointPosition.RemoveAt(0);
		}
		return createState;
	}

}
