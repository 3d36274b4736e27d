/*
 * Uses a Camera on this object only as a pose reference for a SmoothFollow: Start disables it, and
 * SetFollowCamera turns its world position into a point local to the SmoothFollow's transform,
 * stores that as the follow offset, targets the parent RCCCarControllerV2 and refreshes the
 * follower. Missing references are filled on Reset and before applying.
 */
using UnityEngine;

public class SetSmoothFollowCameraPosition : MonoBehaviour {

    /// <summary>
    /// 我用来作为参考的摄像机
    /// </summary>
    public Camera currentCamera;
    /// <summary>
    /// 我影响的目标摄像机
    /// </summary>
    public SmoothFollow targetFollowCamera;
    public void Reset()
    {
        GetRequireObjects();
    }
    /// <summary>
    /// 获取指定摄像机
    /// </summary>
    [ContextMenu("GetRequireObjects")]
    public void GetRequireObjects()
    {
        // Fills only empty references, keeping Inspector assignments; the Camera is looked up on
        // this same GameObject.
        if(currentCamera ==null)
        {
            currentCamera = this.gameObject.GetComponent<Camera>();
        }
        if(targetFollowCamera ==null)
        {
            targetFollowCamera = FindObjectOfType<SmoothFollow>();
        }
    }

	void Start () {
        if(currentCamera !=null)
        {
            currentCamera.enabled = false;
        }
	}
    /// <summary>
    /// 设置影响摄像机的数据
    /// </summary>
    [ContextMenu("SetFollowCamera")]
    public void SetFollowCamera()
    {
        if(targetFollowCamera == null||currentCamera ==null)
        {
            GetRequireObjects();
        }

        // GetRequireObjects can still leave either reference null, for example with no Camera here
        // or no SmoothFollow in the scene, and then nothing is changed.
        if(currentCamera == null || targetFollowCamera == null)
        {
            return;
        }
        //这里赋值了摄像机的偏移 由摄像机开始坐标于目标物体 转化而来
        targetFollowCamera.nowFollowData.positionOffset = targetFollowCamera.transform.InverseTransformPoint(currentCamera.transform.position);
        //获取目标挂载的根物体
        targetFollowCamera.target = this.gameObject.GetComponentInParent<RCCCarControllerV2>().transform;
        //摄像机刷新后跟随目标
        targetFollowCamera.UpdateCamera(true);
        targetFollowCamera.UpdateCamera(true);
        targetFollowCamera.UpdateCamera(true);

    }
}
