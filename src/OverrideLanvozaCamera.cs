/*
 * Holds a named SmoothFollowData preset and passes it to a given SmoothFollow; the context-menu
 * action fills the preset with a Copy of the scene follower's current data.
 */
using UnityEngine;

public class OverrideLanvozaCamera : MonoBehaviour {
    public string cameraName;
    public SmoothFollowData cameraData;


    public void OverrideTargetData(SmoothFollow nowCamera)
    {
        nowCamera.OverrideCamera(cameraData);
    }
    [ContextMenu("获取当前的摄像机信息")]
    public void ReadNowCameraData()
    {
        SmoothFollow cameraFollow = FindObjectOfType<SmoothFollow>();
        this.cameraName = cameraFollow.nowFollowData.name;

        this.cameraData = cameraFollow.nowFollowData.Copy();
    }
    
}
