/*
 * Posts a "MissionComplete" notification through NotificationCenter each time an object tagged
 * Player enters this trigger.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using milaTor.Widget;
using DG.Tweening;
using UnityEngine.UI;

public class EndTriger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }
}
