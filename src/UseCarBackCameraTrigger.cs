/*
 * Switches the back camera to its 45 angle setting while the object named ParkCube is inside this
 * trigger, and back to 0 when it leaves or this component is disabled.
 */
using UnityEngine;

public class UseCarBackCameraTrigger : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.ChangeBackCameraAngle45();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.ChangeBackCameraAngle0();
        }
    }

    private void OnDisable()
    {
        CarParkGameRule.single.ChangeBackCameraAngle0();
    }
}
