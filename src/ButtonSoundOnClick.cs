/*
 * Creates a non-looping AudioSource on this object at Start and loads the assigned click clip into
 * it, for use on pointer-down events.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;
    private AudioSource source;

    void Start()
    {
        source = this.gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }

}
