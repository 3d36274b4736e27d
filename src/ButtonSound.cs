/*
 * Creates a non-looping AudioSource loaded with the assigned click clip when the object starts,
 * and receives pointer-down events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler
{
	private AudioSource source;
	public AudioClip click;
	void Start ()
	{
		source = this.gameObject.AddComponent<AudioSource> ();
		source.clip = click;
		source.loop = false;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
	}
}
