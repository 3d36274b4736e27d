/*
 * Shakes this object as a locked hint; shake first completes tweens already running on the
 * transform.
 */
using UnityEngine;
using DG.Tweening;

//未解锁时的抖动提示
public class UnlockAnimate : MonoBehaviour
{
    public float shakeTime = 0.5f;
    public float strength = 10;

    public void shake()
    {
        transform.DOKill(true);
        transform.DOShakePosition(shakeTime, strength, 10, 90, false);
    }
}
