/*
 * Plays the animList entries one after another on this object. StartPlay restarts from the first
 * entry. Each entry is started with PlayNext as its callback. Every frame Update copies the
 * current entry's position and rotation onto the transform, and once its time reaches durationTime
 * it calls EndAnimation and then Endevent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI动画：依次播放 animList 里的 AnimationInfo，把本物体从起点移动、旋转到终点
/// </summary>
public class UiAnimation : MonoBehaviour
{
    public List<AnimationInfo> animList = new List<AnimationInfo>();
    private int nowIndex = -1;

    public void StartPlay()
    {
        // Starts at -1 so that the increment in PlayNext lands on entry 0.
        nowIndex = -1;
        PlayNext();
    }

    void PlayNext()
    {
        nowIndex++;
        if (nowIndex < animList.Count)
        {
            animList[nowIndex].StartAnimation(PlayNext);
        }
    }

    void Update()
    {
        if (nowIndex < 0 || nowIndex >= animList.Count || !animList[nowIndex].nowPlaying)
        {
            return;
        }
        AnimationInfo info = animList[nowIndex];
        // The end test comes before the pose is written, so the last frame still applies the final
        // pose.
        bool end = info.GetNowTime() >= info.durationTime;
        transform.position = info.GetPosition();
        transform.eulerAngles = info.GetRotation();
        if (end)
        {
            info.EndAnimation();
            info.Endevent();
        }
    }
}
