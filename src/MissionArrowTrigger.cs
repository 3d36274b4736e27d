/*
 * Holds a show flag; entering the trigger runs an empty handler.
 */
using UnityEngine;

public class MissionArrowTrigger : MonoBehaviour {
    public bool show;
    private void OnTriggerEnter(Collider other)
    {
    }
}
