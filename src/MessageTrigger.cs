/*
 * When a non-trigger collider whose root object is on the layer named targetLayerName enters this
 * trigger, posts message through NotificationCenter and spawns eatEffect at this object.
 */
using UnityEngine;

public class MessageTrigger : MonoBehaviour {

	public string targetLayerName;
	public string message;
	public GameObject eatEffect;
	void OnTriggerEnter(Collider other) {
		if(string.IsNullOrEmpty(message)) {
			return;
		}
		if(TriggerCondition(other)) 
		{
			if(eatEffect != null) {
				Instantiate(eatEffect, transform.position, transform.rotation);
			}
			NotificationCenter.DefaultCenter.PostNotification(this, message);
		}
	}

	public bool TriggerCondition(Collider other) {
		// enabled is checked because Unity sends trigger messages to disabled components; an
		// unknown layer name gives -1 and never matches.
		if(enabled && other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName) && !other.isTrigger) {
			return true;
		}
		return false;
	}
}
