/*
 * Floating reward-amount effect played by CoinItem. PlayAnim shows a clone of targetText and
 * raises it by moveUpDistance, Anim2 sends it to the FinalPosition object when one exists, and
 * Anim3 fades and destroys it. With animTime 2, moveUpTimePecent 0.5 and disappearTimepesent 0.1,
 * the phases take 1.0, 0.8 and 0.2 seconds, so the chain spans animTime, which CoinItem uses as
 * its callback delay. Without a FinalPosition the flight is skipped, and the chain ends after 1.2
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

public class GetRewardAnim : MonoBehaviour
{
    //目标对象
    public Transform targetText;

    //生成的用于生成的对象
    private Transform _targetObj;
    public float animTime = 2f;
    //飘字向上移动距离
    public float moveUpDistance = 40f;

    //飘字上移动结束色彩总时间消耗占比
    public float moveUpTimePecent = .5f;

    //飘字消失时间消耗占比
    private float disappearTimepesent = 0.1f;

    public Ease loopType = Ease.OutExpo;
    // Use this for initialization
    void Start()
    {

    }
    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        // Without targetText nothing plays, but CoinItem's callback still fires after animTime.
        if (targetText)
        {
            //生成飘字
            _targetObj = Instantiate(targetText, targetText.position, targetText.rotation);

            _targetObj.gameObject.SetActive(true);
            // The parent property keeps the clone's world position; the scale is then reset to 1.
            _targetObj.parent = targetText.parent;
            _targetObj.localScale = Vector3.one;
            _targetObj.DOMoveY(_targetObj.position.y + moveUpDistance, animTime * moveUpTimePecent)
              .SetUpdate(true)
              .OnComplete(Anim2);
        }
    }

    public void Anim2()
    {
        if (FindObjectOfType<FinalPosition>() != null)
        {
            float delayTime;
            // Whichever FinalPosition FindObjectOfType returns is used, and the clone is
            // reparented under it before moving.
            Transform finalPositionTransfrom = FindObjectOfType<FinalPosition>().transform;
            Debug.Log("//////finalPosition:" + finalPositionTransfrom.name);
            _targetObj.SetParent(finalPositionTransfrom);

            delayTime = animTime * (1 - moveUpTimePecent - disappearTimepesent);
         
            _targetObj.DOMove(finalPositionTransfrom.position, delayTime)
           
          .SetUpdate(true)
          .OnComplete(Anim3)
          .SetEase(loopType);

        }
        else
        {
            Anim3();
        }
    }

    public void Anim3()
    {
        if (_targetObj.GetComponent<CanvasGroup>())
        {
            _targetObj.GetComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent)
              .SetUpdate(true)
              .OnComplete(() => { Destroy(_targetObj.gameObject); });
        }
        else
        {
            // A CanvasGroup is added when missing, so the fade can act on the clone and all its
            // children.
            _targetObj.gameObject.AddComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent)
             .SetUpdate(true)
             .OnComplete(() => { Destroy(_targetObj.gameObject); });
        }
    }
}
