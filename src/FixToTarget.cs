/*
 * After the frame's updates, snaps this object's position and facing to target, so it follows
 * without a frame of lag.
 */
using UnityEngine;

public class FixToTarget : MonoBehaviour {
    public Transform target;
    // Use this for initialization
    void Start () {
	}
    void LateUpdate()
    {
        transform.position = target.position;
        transform.forward = target.forward;
    }
}
