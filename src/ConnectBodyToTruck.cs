/*
 * Handles a "ParkOK" message carrying the parked target. It moves body to the "Connect" child of
 * the target's root, joins it to that root's Rigidbody and records it on the root's PartyBus.
 */
using UnityEngine;

public class ConnectBodyToTruck : MonoBehaviour
{
    public GameObject body;
    // Use this for initialization
    void Start()
    {
    }
    private void ParkOK(GameObject target)
    {
        Transform connect = target.transform.root.FindChild("Connect");
        body.transform.position = connect.position;
        body.GetComponent<CharacterJoint>().connectedBody = target.transform.root.GetComponent<Rigidbody>();

        target.transform.root.GetComponent<PartyBus>().nowConnetBody = body;

        // The body is made non-kinematic only after the joint is set, so it starts simulating
        // already attached.
        body.GetComponent<Rigidbody>().isKinematic = false;
    }
}
