/*
 * While the SmoothFollow view in use is the one named "CarBack", forces its yaw offset each frame
 * to -45 degrees when useAngel is set and to 0 otherwise. The x and z offsets are left as they
 * are.
 */
using UnityEngine;

public class CarBackCameraDeal : MonoBehaviour {
    public bool useAngel;
    SmoothFollow followcamera;

	// Use this for initialization
	void Start () {
        // SmoothFollow must be on this same object, because Update reads it every frame.
        followcamera = GetComponent<SmoothFollow>();
	}
	// Update is called once per frame
	void Update () {
	    if(useAngel)
        {
            if (followcamera.nowFollowData.name == "CarBack")
            {
                followcamera.nowFollowData.angleOffset = new Vector3(followcamera.nowFollowData.angleOffset.x, -45, followcamera.nowFollowData.angleOffset.z);
            }
        }
        else
        {
            if (followcamera.nowFollowData.name == "CarBack")
            {
                followcamera.nowFollowData.angleOffset = new Vector3(followcamera.nowFollowData.angleOffset.x, 0, followcamera.nowFollowData.angleOffset.z); 
            }
        }
	}
}
