/*
 * Builds one DOTween sequence: the target rises and rotates together for one second, then squashes
 * on Y for one second, while a relative X move runs across both; the whole sequence plays four
 * times in yoyo.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
	public Transform target;

	void Start()
	{
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(target.DOMoveY(2, 1));
		mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
		mySequence.Append(target.DOScaleY(0.2f, 1));
		// Duration() is read after both Appends, so it is 2, and inserting at 0 makes the X move
		// span the whole sequence.
		mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());

		mySequence.SetLoops(4, LoopType.Yoyo);
	}
}
