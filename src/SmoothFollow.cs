/*
 * Drives a camera rig that follows target using named SmoothFollowData presets held in cameraList.
 * Switching presets copies one into nowFollowData and either snaps the rig with undamped
 * UpdateCamera passes or lets it ease in, and the fade variant applies the preset after the fade
 * time. UpdateCamera runs from Update, LateUpdate or FixedUpdate as updateType selects. It places
 * the rig at the target, turns it toward wantAngle and slides the child AnchorPoint back by
 * distance plus positionOffset, pulling it in when a wall lies between. Update also measures
 * targetSpeed, which feeds the jump tilt.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections.Generic;

public class SmoothFollow : MonoBehaviour
{
    //Update Settings
    public SmoothFollowUpdateType updateType;
    public Transform target;
    /// <summary>
    /// GetCameraValue stores a Copy() of the chosen preset here, and UpdateCamera then changes its
    /// angleOffset, positionOffset and distance at runtime.
    /// </summary>
    public SmoothFollowData nowFollowData;

    //smooth value
    private Vector3 wantAngle;
    /// <summary>
    /// wantPosition is AnchorPoint's damped local position and wantAngle the rig's damped Euler
    /// angles; each pass moves them part of the way toward their goals.
    /// </summary>
    private Vector3 wantPosition;

    //jump value
    private float jumpangleOffset;

    //For Update code
    private Transform AnchorPoint;

    public List<SmoothFollowData> cameraList = new List<SmoothFollowData>();

    private SmoothFollowData sfdsave; //用于淡出时链接

    /// <summary>
    /// Becomes target only when GetCameraValue next applies a preset, and is then cleared.
    /// </summary>
    private Transform nextTarget; //用于切换摄像机
    /// <summary>
    /// The preset's distance before any wall shortening, restored when the linecast hits nothing.
    /// </summary>
    private float oldDistance;
    private float rayKeepTime;

    private bool fixPosition = true;

    //用于给予输出速度,调用角速度
    private Vector3 oldPosition = Vector3.zero;
    /// <summary>
    /// The world velocity of target, taken from its position change per frame; its y drives the
    /// jump tilt.
    /// </summary>
    public Vector3 targetSpeed = Vector3.zero;
    //用于修正碰撞导致的位移
    public Vector3 crossWallOffset = Vector3.zero;

    //---摄像机发生变化时的事件
    public SmoothFollowEvent OnChangeTarget; //跟随对象发生变化
    public SmoothFollowEvent OnChangeCamera; //摄像机发生了变化

    private bool isShaking; //shake

    public delegate void SmoothFollowEvent(Transform starget, SmoothFollowData nowsfdata);

    void Start()
    {
        if (nowFollowData != null)
            GetCameraValue(nowFollowData, false);
    }

    /// <summary>
    /// The first preset whose name matches is returned, and null is returned when none matches.
    /// </summary>
    public SmoothFollowData ReturnCamera(string getCameraName)
    {
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].name == getCameraName)
            {
                return cameraList[i];
            }
        }
        return null;
    }

    public void ChangeTargetAtNext(Transform newTarget)
    {
        nextTarget = newTarget;
    }

    public void ChangeTargetNow(Transform newTarget)
    {
        target = newTarget;
        if (OnChangeTarget != null) OnChangeTarget(target, nowFollowData);
    }

    /// <summary>
    /// Replaces every entry with that name and stores newData itself rather than a copy;
    /// nowFollowData is left as it is.
    /// </summary>
    public void FreashCameraData(string getCameraName, SmoothFollowData newData)
    {
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].name == getCameraName)
            {
                cameraList[i] = newData;
            }
        }
    }

    /// <summary>
    /// FadeChange2 applies the saved preset ftime seconds later; with an unknown name sfdsave is
    /// null and only a log follows.
    /// </summary>
    public void ChangeCameraByNameWithFade(string getCameraName, float ftime = 0.5f, float keeptime = 0)
    {
        sfdsave = ReturnCamera(getCameraName);

        FadeEffect.DoFade(ftime, gameObject, "FadeChange", keeptime);
        Invoke("FadeChange2", ftime);
    }

    public void OverrideCamera(SmoothFollowData cdata)
    {
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].name == cdata.name)
            {
                cameraList[i] = cdata.Copy();
                // When the active preset is overridden, nowFollowData is reset to a fresh copy,
                // which drops its runtime drift.
                if (nowFollowData.name == cameraList[i].name)
                {
                    nowFollowData = cameraList[i].Copy(); //重设当前摄像机
                }
                Debug.Log("Override:" + cdata.name);
                return;
            }
        }
    }

    private void FadeChange()
    {
    }
    private void FadeChange2()
    {
        GetCameraValue(sfdsave, false);
    }

    public void ChangeCameraByName(string getCameraName, bool smooth = true)
    {
        SmoothFollowData sfd = ReturnCamera(getCameraName);

        GetCameraValue(sfd, smooth);
    }

    private void GetCameraValue(SmoothFollowData data, bool smooth = true)
    {
        if (data != null)
        {
            nowFollowData = data.Copy();

            oldDistance = nowFollowData.distance;
            if (!smooth)
            {
                // The first pass may only find AnchorPoint, and later passes place it and apply
                // any shortened wall distance. wantAngle and wantPosition are then synced so
                // damping starts from the snapped pose.
                UpdateCamera(true);
                UpdateCamera(true);
                UpdateCamera(true);
                wantAngle = transform.eulerAngles;
                wantPosition = transform.FindChild("AnchorPoint").transform.localPosition;
            }

            // The target swap comes after the snap, so a non-smooth switch snaps to the previous
            // target.
            if (nextTarget != null) //切换跟随对象
            {
                target = nextTarget;
                nextTarget = null;
            }

            Debug.Log("changeto" + nowFollowData.name);
            //触发组件事件，发生摄像机变化的事件
            if (OnChangeCamera != null) OnChangeCamera(target, nowFollowData);
        }
        else
        {
            Debug.Log("没有这个名字的摄像头.");
        }
    }

    public void ShakeCamera(float duration, float strength = 1, int vibrato = 10, float randmness = 90, bool snapping = false)
    {
        // This needs AnchorPoint to have been found by an earlier UpdateCamera pass.
        if (!isShaking && nowFollowData.useShake)
        {
            AnchorPoint.GetComponentInChildren<Camera>().transform.DOShakePosition(duration, strength, vibrato, randmness, snapping).OnComplete(ShakeOver);
            isShaking = true;
            Debug.Log("Shake");
        }
    }

    private void ShakeOver()
    {
        AnchorPoint.GetComponentInChildren<Camera>().transform.localPosition = Vector3.zero;
        isShaking = false;
    }

    public void UpdateCamera(bool ignoreTimedeltaTime = false)
    {
        if (!target)
        {
            return;
        }

        //----方向更新部分
        if (nowFollowData.motionType == CameraMotionType.AxleLerpMode)
        {
            // For each axis, a nonzero damping tracks the target angle plus offset, while zero
            // ignores target rotation and eases to the offset at rate 3. For example, damping 5 at
            // 60 fps closes about 8% of the gap per frame.
            if (nowFollowData.rotationVec3Damping.x != 0)
                wantAngle.x = Mathf.LerpAngle(wantAngle.x, target.eulerAngles.x + nowFollowData.angleOffset.x, nowFollowData.rotationVec3Damping.x * Time.deltaTime);
            else wantAngle.x = Mathf.LerpAngle(wantAngle.x, nowFollowData.angleOffset.x, 3 * Time.deltaTime);

            if (nowFollowData.rotationVec3Damping.y != 0)
                wantAngle.y = Mathf.LerpAngle(wantAngle.y, target.eulerAngles.y + nowFollowData.angleOffset.y, nowFollowData.rotationVec3Damping.y * Time.deltaTime);
            else wantAngle.y = Mathf.LerpAngle(wantAngle.y, nowFollowData.angleOffset.y, 3 * Time.deltaTime);

            if (nowFollowData.rotationVec3Damping.z != 0)
                wantAngle.z = Mathf.LerpAngle(wantAngle.z, target.eulerAngles.z + nowFollowData.angleOffset.z, nowFollowData.rotationVec3Damping.z * Time.deltaTime);
            else wantAngle.z = Mathf.LerpAngle(wantAngle.z, nowFollowData.angleOffset.z, 3 * Time.deltaTime);

        }

        //Jump rotate
        if (nowFollowData.useJumpRoateEffect)
        {
            // The tilt is proportional to vertical speed, clamped, then eased at rate 5; for
            // example, jumpRotateValue 2 times speed.y 10 gives 20, clamped to a max of 15.
            jumpangleOffset = Mathf.Lerp(jumpangleOffset, Mathf.Clamp(nowFollowData.jumpRotateValue * targetSpeed.y, nowFollowData.jumpMinAngle, nowFollowData.jumpMaxAngle), 5 * Time.deltaTime);
        }
        else
        {
            jumpangleOffset = Mathf.Lerp(jumpangleOffset, 0, 5 * Time.deltaTime);
        }

        if (nowFollowData.motionType == CameraMotionType.AxleSingleLerpMode)
        {
            wantAngle = Quaternion.Lerp(Quaternion.Euler(wantAngle), Quaternion.Euler(target.eulerAngles) * Quaternion.Euler(nowFollowData.angleOffset), nowFollowData.singleRotationDamping * Time.deltaTime).eulerAngles;
        }

        //-----距离更新部分
        wantPosition = Vector3.Lerp(wantPosition, new Vector3(0, 0, -nowFollowData.distance) + nowFollowData.positionOffset, nowFollowData.distanceDamping * Time.deltaTime);
        // AnchorPoint is found by child name on first use, and that pass leaves its position
        // unset.
        if (AnchorPoint)
        {
            if (ignoreTimedeltaTime)
            {
                AnchorPoint.localPosition = new Vector3(0, 0, -nowFollowData.distance) + nowFollowData.positionOffset;
            }
            else
            {
                AnchorPoint.localPosition = wantPosition;
            }
        }
        else
        {
            AnchorPoint = transform.FindChild("AnchorPoint").transform;
        }
        //------updateLine-------
        if (nowFollowData.useLineRotate && !ignoreTimedeltaTime)
        {
            // The offsets drift at constant speed, but not during snap passes.
            nowFollowData.angleOffset.x += nowFollowData.rotateSpeed.x * Time.deltaTime;
            nowFollowData.angleOffset.y += nowFollowData.rotateSpeed.y * Time.deltaTime;
            nowFollowData.angleOffset.z += nowFollowData.rotateSpeed.z * Time.deltaTime;
        }
        if (nowFollowData.useLineMove && !ignoreTimedeltaTime)
        {
            nowFollowData.positionOffset.x += nowFollowData.lineMoveSpeed.x * Time.deltaTime;
            nowFollowData.positionOffset.y += nowFollowData.lineMoveSpeed.y * Time.deltaTime;
            nowFollowData.positionOffset.z += nowFollowData.lineMoveSpeed.z * Time.deltaTime;
        }

        //-----位置和方向更新部分
        if (ignoreTimedeltaTime)
        {
            transform.rotation = Quaternion.Euler(target.eulerAngles + nowFollowData.angleOffset);
            transform.position = target.position;
        }
        else
        {
            // The jump tilt is added as extra pitch.
            transform.rotation = Quaternion.Euler(wantAngle + new Vector3(jumpangleOffset, 0, 0));

            FixPosition(target.position);
        }

        //-----Ray-----
        if (nowFollowData.isDetectWall)
        {
            RaycastHit hit;
            // The linecast goes from the rig pivot to the anchor. A hit on cullLayer pulls
            // distance in to the hit point, which takes effect through wantPosition on later
            // passes.
            if (Physics.Linecast(transform.position, AnchorPoint.position, out hit, nowFollowData.cullLayer))
            {
                nowFollowData.distance = Vector3.Distance(transform.position, hit.point);
            }
            else
            {
                nowFollowData.distance = oldDistance;
            }
        }
    }

    private void FixPosition(Vector3 position)
    {
        if (nowFollowData.usePositionDamping)
        {

            // In target's local space, each axis of the rig's offset decays toward 0 at its rate,
            // and a zero rate pins that axis.
            Vector3 localpos = target.InverseTransformPoint(transform.position);
            if (nowFollowData.positionDamping.x == 0) localpos.x = 0;
            else localpos.x = Mathf.Lerp(localpos.x, 0, nowFollowData.positionDamping.x * Time.deltaTime);

            if (nowFollowData.positionDamping.y == 0) localpos.y = 0;
            else localpos.y = Mathf.Lerp(localpos.y, 0, nowFollowData.positionDamping.y * Time.deltaTime);

            if (nowFollowData.positionDamping.z == 0) localpos.z = 0;
            else localpos.z = Mathf.Lerp(localpos.z, 0, nowFollowData.positionDamping.z * Time.deltaTime);
            transform.position = target.TransformPoint(localpos);
        }
        else
        {
            transform.position = position;
        }
    }

    void LateUpdate()
    {
        if (updateType == SmoothFollowUpdateType.LateUpdate)
        {
            UpdateCamera();
        }
    }

    void Update()
    {
        if (updateType == SmoothFollowUpdateType.Update)
        {
            // Speed is measured after this call, so in Update mode the tilt uses the previous
            // frame's speed.
            UpdateCamera();
        }

        if (!target)
        {
            return;
        }

        if (Time.deltaTime != 0)
        {
            targetSpeed = (target.position - oldPosition) / Time.deltaTime;
        }
        oldPosition = target.position;
    }

    void FixedUpdate()
    {
        if (updateType == SmoothFollowUpdateType.FixedUpdate)
        {
            UpdateCamera();
        }
    }
}
