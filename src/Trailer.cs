/*
 * Starts kinematic at a saved local pose, with its centre of mass on the center marker. Half a
 * second later it leaves its hierarchy for the scene root, because the root's parent is null.
 * SaveData records the pose.
 */
using UnityEngine;

public class Trailer : MonoBehaviour
{
    public Transform center;
    public Vector3 pos;
    public Vector3 angle;
    // Use this for initialization
    void Start()
    {
        GetComponent<Rigidbody>().centerOfMass = center.localPosition;
        GetComponent<Rigidbody>().isKinematic = true;

        transform.localPosition = pos;
        transform.localEulerAngles = angle;

        Invoke("Init",0.5f);

    }

    void Init()
    {
        transform.SetParent(transform.root.parent,true);
    }


    public void Connect()
    {

    }

    [ContextMenu("SaveData")]
    void SaveData()
    {
        pos = transform.localPosition;

        angle = transform.localEulerAngles;
    }
}
