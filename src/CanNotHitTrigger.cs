/*
 * Sets the shared in-game mission flag isInCanNotHitTrigger while the object named ParkCube is
 * inside this trigger, and clears it when that object leaves.
 */
using UnityEngine;

public class CanNotHitTrigger : MonoBehaviour {
     
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.ingameMission.isInCanNotHitTrigger = false;
        }     
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.ingameMission.isInCanNotHitTrigger = true;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1,1,0,0.5f);
        // Draws a half-transparent yellow box in the editor, sized by local scale.
        Gizmos.DrawCube(transform.position,transform.localScale);
    }
}
