/*
 * While the object named ParkCube is inside this trigger, the game rule looks at the other target;
 * when it leaves, the rule looks at the main target again. Drawn red in the editor.
 */
using UnityEngine;

public class OtherMissionTrigger : MonoBehaviour {

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.ChangeToLookMain();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.ChangeToLookOther();
        }
    }
    
    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1,0,0,0.5f);
        Gizmos.DrawCube(transform.position, transform.localScale);
    }
}
