/*
 * Animates equalizer bars: StartPlay sets each bar to a random low height and loops it to a random
 * taller one forever, while StopPlay kills those loops and shrinks the bars to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarInsideRadio : MonoBehaviour
{
	public RectTransform[] bars;
	[ContextMenu("Play")]
	public void StartPlay()
	{
		for (int i = 0; i < bars.Length; i++)
		{
			bars[i].sizeDelta = new Vector2(15, Random.Range(0, 30));
			bars[i].DOSizeDelta(new Vector2(15, Random.Range(50, 113)), Random.Range(0.3f, 0.5f)).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
		}
	}
	[ContextMenu("Stop")]
	public void StopPlay()
	{
		for (int i = 0; i < bars.Length; i++)
		{
			bars[i].DOKill();
			bars[i].DOSizeDelta(new Vector2(15, 0), 0.5f);
		}
	}
}
