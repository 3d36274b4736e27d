using UnityEngine;
using System;
[Serializable]
public class SmoothFollowData
{
    public string name = "Camera";
    public CameraMotionType motionType;
    /// <summary>
    /// 距离目标的距离
    /// </summary>
    public float distance = 10.0f;
    /// <summary>
    /// 走向距离的速度 数值越大 从当前距离运镜到目标距离的时间越短 设置0表示不运镜直接到
    /// </summary>
    public float distanceDamping = 5.0f;

    /// <summary>
    /// 三个Euler轴的摄像机跟随运动速度
    /// </summary>	
    public Vector3 rotationVec3Damping = Vector3.one;

    /// <summary>
    /// 当前摄像机绕y轴旋转的速度这个是三个轴运动的综合
    /// </summary>
    public float singleRotationDamping = 1.0f;
    /// <summary>
    /// 摄像机按位置坐标运镜(允许单轴运动)，用于摄像机跟踪转身时：玩家转身瞬间适应,另外开启这个后上面分别控制绕y轴旋转的速度都自动适应场景灵活设置0为不变化，或者直接自动0适应场景
    /// </summary>
    public bool usePositionDamping=false;
    /// <summary>
    /// 摄像机按位置坐标运镜（允许单轴运动） ，坐标x y z应该设置 1种场景1种组合运动 高则快
    /// </summary>
    public Vector3 positionDamping = Vector3.zero;

    /// <summary>
    /// 瞬间转身摄像机晃动范围比（和绕y轴旋转的速度成正比）
    /// </summary>
    public bool useJumpRoateEffect = false;
    /// <summary>
    /// 瞬间转身摄像机晃动数值
    /// </summary>
    public float jumpRotateValue = 1f;
    /// <summary>
    /// 镜头升高的最大角度
    /// </summary>
    public float jumpMaxAngle= 20;
    /// <summary>
    /// 镜头下降的最小角度
    /// </summary>
    public float jumpMinAngle = -20;
    /// <summary>
    /// 镜头偏移摄像机的比例
    /// </summary>
    public float distanceScale = 1f;

    /// <summary>
    /// 初始化摄像机跟随目标的初始角度
    /// </summary>
    public Vector3 angleOffset = Vector3.zero;
    /// <summary>
    /// 从角度上看方向摄像机移动的偏移,也是由目标垂直物体向下写下的坐标偏移（这玩意会修改摄像机瞄准）
    /// </summary>
    public Vector3 positionOffset;

    /// <summary>
    /// 是否使用摄像机震动
    /// </summary>
    public bool useShake;

    /// <summary>
    /// 是否To动摄像机绕y轴旋转
    /// </summary>
    public bool useLineRotate = false;
    /// <summary>
    /// Tow动摄像机绕y轴旋转的速度 数值越大摄像机绕y旋转的恒定速度越大
    /// </summary>
    public Vector3 rotateSpeed;
    /// <summary>
    /// 是否Tow动摄像机朝本身朝向直线运动
    /// </summary>
    public bool useLineMove = false;
    /// <summary>
    /// Tow动摄像控制舰朝向本身朝向运动，恒速的速度
    /// </summary>
    public Vector3 lineMoveSpeed;

    /// <summary>
    /// 是否开启障碍检测
    /// </summary>
    public bool isDetectWall;
    /// <summary>
    /// TAG检测层 用于控制摄像机障碍物侦测的检测层
    /// </summary>
    public LayerMask cullLayer;



    public SmoothFollowData Copy()
    {
        return new SmoothFollowData()
        {
            name = this.name,
            motionType = this.motionType,
            distance = this.distance,
            distanceDamping = this.distanceDamping,
            rotationVec3Damping = this.rotationVec3Damping,
            singleRotationDamping = singleRotationDamping,
            usePositionDamping = this.usePositionDamping,
            positionDamping = this.positionDamping,
            distanceScale = this.distanceScale,
            angleOffset = this.angleOffset,
            positionOffset = this.positionOffset,
            isDetectWall = this.isDetectWall,
            cullLayer = this.cullLayer,
            useJumpRoateEffect = this.useJumpRoateEffect,
            jumpRotateValue = this.jumpRotateValue,
            jumpMaxAngle = this.jumpMaxAngle,
            jumpMinAngle =this.jumpMinAngle,
            useShake = this.useShake,
            useLineRotate = this.useLineRotate,
            rotateSpeed = this.rotateSpeed,
            useLineMove =this.useLineMove,
            lineMoveSpeed =this.lineMoveSpeed

        };
    }


}
