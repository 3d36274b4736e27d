using UnityEngine;

/// <summary>
/// 飘钱动画的终点 (金币显示的位置)
/// </summary>
public class FinalPosition : MonoBehaviour
{
}
