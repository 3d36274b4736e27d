/*
 * Moves a car along linked road points: Update turns its heading toward the current point and
 * switches to the next within 3 units, and FixedUpdate pushes it forward.
 */
using UnityEngine;

public class AICar : MonoBehaviour {

	public RoadPoint point;
	private Vector3 oldRotation;
	private Vector3 saveangle;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(point == null){
			return;
		}
		oldRotation = transform.eulerAngles;
		// LookAt only yields the target angles; the rotation is restored, then turned by at most
		// 100 degrees per second.
		transform.LookAt(point.transform);

		saveangle = transform.eulerAngles;
		transform.eulerAngles = oldRotation;

		saveangle.x = 0;
		saveangle.z = 0;
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.Euler(saveangle),100 * Time.deltaTime);


		if(Vector3.Distance(transform.position,point.transform.position) < 3){
			point = point.next;
		}
	}

	void FixedUpdate(){
		GetComponent<Rigidbody>().velocity = transform.forward * 10;
		GetComponent<Rigidbody>().AddForce(-transform.up * 10000);
	}
}
