/*
 * Kills the player's car through the game rule whenever the object named ParkCube enters or leaves
 * this trigger, and draws the zone in the editor in the chosen color.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
    public Color color;

    private void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, transform.localScale);
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.CarDead();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.CarDead();
        }
    }
}
