/*
 * Opens a door when a non-trigger collider whose root is on targetLayerName enters, and closes it
 * when the last such collider leaves. Colliders inside are tracked in triggerInList, and
 * inOpenFlag stops a second entrant from replaying the open animation. Opening and closing either
 * play the UITween group named by openDoorName or closeDoorName, or, when that name is empty, call
 * Show or Hide on the listed tweens. The first entrant also has its speed clamped to maxSpeed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorTrigger : MonoBehaviour
{
    public string targetLayerName;

    public string openDoorName;//用UITween实现的开门
    public UITween[] openDoorTweens;
    public string closeDoorName;
    public UITween[] closeDoorTweens;

    /// <summary>
    /// Each qualifying collider is listed at most once, because repeated enter events fail the
    /// Contains check.
    /// </summary>
    public List<Collider> triggerInList = new List<Collider>();
    public bool inOpenFlag;
    public float maxSpeed = 2f;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (TriggerCondition(other) && !triggerInList.Contains(other))
        {
            triggerInList.Add(other);
            // Later entrants are recorded but neither retrigger the door nor have their speed
            // clamped.
            if (inOpenFlag)
            {
                return;
            }
            ToggleDoorState(true);

            // The Rigidbody is found on the collider's object or its parents. The clamp keeps
            // direction: a velocity of (3,0,4), magnitude 5, with maxSpeed 2 becomes (1.2,0,1.6).
            Rigidbody rb = other.gameObject.GetComponentInParent<Rigidbody>();
            if (rb.velocity.magnitude > maxSpeed)
            {
                rb.velocity = rb.velocity.normalized * maxSpeed;
            }
        }
    }

    public bool TriggerCondition(Collider other)
    {
        // The layer is read from the root object, so child colliders of a vehicle on the target
        // layer qualify. Trigger colliders never count, and nothing counts while this component is
        // disabled.
        if (enabled && other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName) && !other.isTrigger)
        {
            return true;
        }
        return false;
    }
    void OnTriggerExit(Collider other)
    {
        if (inOpenFlag && TriggerCondition(other))
        {
            if (triggerInList.Contains(other))
            {
                triggerInList.Remove(other);
            }
            // The door closes only once every tracked collider has left.
            if (triggerInList.Count == 0)
            {
                ToggleDoorState(false);
            }
        }
    }
    /// <summary>
    /// The flag is set before the tweens start, so enter and exit checks see the new state at once.
    /// </summary>
    public void ToggleDoorState(bool targetState)
    {
        inOpenFlag = targetState;
        if (targetState)
        {
            if (!string.IsNullOrEmpty(openDoorName))
            {
                UITween.ShowTween(openDoorName);
            }
            else
            {
                for (int i = 0; i < openDoorTweens.Length; i++)
                {
                    openDoorTweens[i].Show();
                }
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(closeDoorName))
            {
                UITween.HideTween(closeDoorName);
            }
            else
            {
                for (int i = 0; i < closeDoorTweens.Length; i++)
                {
                    closeDoorTweens[i].Hide();
                }
            }
        }
    }
}
