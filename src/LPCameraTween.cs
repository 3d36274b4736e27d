/*
 * Plays a chain of camera segments: Play stores the end callback and starts index 0. Each segment
 * reports completion through PlayNext, which moves to the next index. Running past the last index
 * calls End, which stops any segment still playing, resets the index and fires the callback.
 * Update copies the current segment's position and rotation onto this transform every frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 摄像机路径动画：依次播放 animList 的每一段，全部播完（或 End）后回调
/// </summary>
public class LPCameraTween : MonoBehaviour
{
    public List<AnimationInfo> animList = new List<AnimationInfo>();
    int nowIndex = -1;
    System.Action onEnd;

    public void Play(System.Action onEnd)
    {
        this.onEnd = onEnd;
        enabled = true;
        PlayAt(0);
    }

    void PlayAt(int index)
    {
        nowIndex = index;
        if (nowIndex >= animList.Count)
        {
            End();
            return;
        }
        // PlayNext is the completion callback, so the chain moves forward one index for each
        // finished segment.
        animList[nowIndex].StartAnimation(PlayNext);
    }

    void PlayNext()
    {
        PlayAt(nowIndex + 1);
    }

    //是否正在播放
    public bool GetAnimationState()
    {
        return nowIndex >= 0 && nowIndex < animList.Count;
    }

    void Update()
    {
        if (!GetAnimationState())
        {
            return;
        }
        AnimationInfo info = animList[nowIndex];
        transform.position = info.GetPosition();
        transform.eulerAngles = info.GetRotation();
        // When a segment's t reaches 1, Update ends it here and its Endevent call is what moves
        // the chain on.
        if (info.GetT() >= 1)
        {
            info.EndAnimation();
            info.Endevent();
        }
    }

    /// <summary>
    /// 结束播放(跳过)并回调
    /// </summary>
    public void End()
    {
        for (int i = 0; i < animList.Count; i++)
        {
            if (animList[i].nowPlaying)
            {
                animList[i].EndAnimation();
            }
        }
        nowIndex = -1;
        // onEnd is cleared before it is invoked, so a callback that calls Play or End again cannot
        // make the old callback run a second time.
        System.Action end = onEnd;
        onEnd = null;
        if (end != null)
        {
            end();
        }
    }
}
