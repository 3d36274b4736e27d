/*
 * Counts the colliders named "ParkCube" that overlap this trigger and remembers the latest as
 * target. When one leaves a trigger named "center", the mission's parkFailTimes is incremented.
 */
using UnityEngine;

public class ParkTriger : MonoBehaviour
{
    public int hitCount;
    public Transform target;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount++;
            target = other.transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount--;
            // Exit clears target even if another ParkCube still overlaps.
            target = null;
        
            if (this.name == "center")
            {
                CarParkGameRule.single.ingameMission.parkFailTimes++;
            }
        }
    }
}
