/*
 * Pulses an object's scale between 1 and 1 + animteValue and enlarges it by clickvalue while
 * pressed, easing the real scale toward that target at one unit per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WatchAdGetRewardButtonEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public bool clickEffect = true;
	public bool IsAnimate = true;

	public float animteValue = 0.1f;
	public float clickvalue = 0.1f;

	private float nowValue = 1;
	private int nowDir = 1;
	private int clickDir = 0;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// The target is nowValue, multiplied by 1 + clickvalue while pressed; for example 1.05 ×
		// 1.1 = 1.155.
		transform.localScale = Vector3.MoveTowards(transform.localScale,(nowValue + clickvalue * clickDir * nowValue)*Vector3.one,1*Time.deltaTime);
		if(IsAnimate)
		{
			// Moves 0.2 per second and reverses at the bounds.
			nowValue += nowDir*Time.deltaTime * 0.2f;
			if(nowValue > 1 + animteValue)
			{
				nowDir = -1;
			}
			if(nowValue < 1 )
			{
				nowDir = 1;
			}
		}
    }


	public void OnPointerDown(PointerEventData eventData)
	{
		if(clickEffect)
		{
			clickDir = 1;
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if(clickEffect)
		{
			clickDir = 0;
		}

	}
}
