/*
 * Gives this renderer its own material instance and loops its colour forever through half-bright
 * red, green and yellow, 0.3 seconds per step with linear easing.
 */
using UnityEngine;
using DG.Tweening;
public class ColorDoor : MonoBehaviour {
	private Material mat;
	void Start () {
		mat = GetComponent<Renderer> ().material;
		Sequence sequence=  DOTween.Sequence ();
			sequence.Append (mat.DOColor (Color.red * 0.5f,0.3f));
			sequence.Append (mat.DOColor (Color.green * 0.5f,0.3f));
			sequence.Append (mat.DOColor (Color.yellow * 0.5f, 0.3f));
		sequence.SetLoops (-1).SetEase(Ease.Linear);
	}

}
