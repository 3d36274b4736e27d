/*
 * Shows two ways to build the same endless relative yoyo with DOTween: the DOMove shortcut and a
 * generic DOTween.To with a getter and a setter.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA; // 相对移动(-2,2,0)
    public Transform cubeB; // 移动相同长度，使用SetRelative

    void Start()
    {
        // 在放置调试代码的其他地方添加这行代码，比如说Awake()
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
         

        // 1. 最简单的方式，使用DOTween类生成动画

        // cubeA相对位移(-2,2,0)，做1秒循环
        // 动画循环-1即为无限循环
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // 2. 使用DOTween.To()方式生成动画

        // 方法1.
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
