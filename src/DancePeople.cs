/*
 * Moves and animates one pedestrian figure along waypoint transforms to board (GetOn) or leave
 * (GetOff) a vehicle, or straight ahead (WalkForward), following the ground through
 * SetGroundPosition. A WalkToTarget overload sets the state, waypoints and an optional start
 * delay. Update counts the delay down, steers toward walkPoints[nowPoint] and advances the index
 * on arrival. After the last point it calls FinishWalk, which settles the pose and returns the
 * state to None. Hello and bye sounds may fire as inBusSpace changes, and helpers estimate walk
 * time and path distance.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class DancePeople : MonoBehaviour
{
	public int doorIndex;
    public enum WalkingState
    {
        None,
        GetOn,  //switch to get in animation wait done
        GetOff, //switch to get off animation wait done
		WalkForward,
    }
    public Transform[] walkPoints;
    public int nowPoint;
    public bool walkToTarget;
    public float delayTime;
    public float walktime;

	public Vector3 newTargetPosition;
	public Vector3 forwardTargetPoisiton;
	public Vector3 currentDistanceVector;
    public string name = string.Empty;

    public Animator _animator;
    public Animator danceAnimator
    {
        get
        {
            // The Animator is fetched again when it is missing or when the cached one belongs to
            // another GameObject.
            if (_animator == null || _animator.gameObject != this.gameObject)
            {
                _animator = this.gameObject.GetComponent<Animator>();
            }
            return _animator;
        }
    }
    [SerializeField]
    private float _speedScale = 1f;

    public float SpeedScale
    {
        get
        {
            return this._speedScale;
        }
        set
        {
            // Negative scales are clamped to zero. The animator speed gets a random ±5% jitter so
            // figures sharing one scale drift apart. A scale of zero also freezes the delay
            // countdown in Update.
            if (value < 0f)
            {
                value = 0f;
            }
            this._speedScale = value;
            this.danceAnimator.speed = _speedScale * UnityEngine.Random.Range(0.95f,1.05f);
        }
    }
    [ContextMenu("FreshName")]
    public void FreshName()
    {
        name = this.gameObject.name;
    }
    void Start()
    {
        PlayIdle();

        // Reassigning the serialized value runs the setter, which pushes it, with jitter, to the
        // animator.
        SpeedScale = _speedScale;
    }
    void PlayDance()
    {
        danceAnimator.Play("dance", -1, UnityEngine.Random.Range(0f,0.9f));
    }
    public string idleStateName = "IdleStand";
    public string idleWalkStateName = "IdleWalk";
    public string idleVehicleHitStateName = "VehicleHit";
    public string seatIdleStateName = "Seated";
    public string uphillWalkStateName = "UphillWalk";
    public float walkForwardSpeed =1;
    public float walkUpSpeed = 0.5f;
    public float walkRotationSpeed = 300;
    public float detectAdvanceTime = 0.5f;
    public float thresholdValue = 0.5f;
    public float finishGetOnTweenTime = 0.3f;
    public float finishGetOffTweenTime = 1f;
    public int groundDetectOffset = 1;
    public float playAudioRate = 0.4f;
    public LayerMask groundLayer;
    public bool isOver;
    public string[] helloAudio;
    public string[] byeAudio;
    public WalkingState preWalkingState;
    public WalkingState walkingState;
    public bool inBusSpace;
    private bool preInBusState;
    public void PlayIdle(float crossFadeTime = 0) {
        this.PlayAnimation(idleStateName, crossFadeTime);
    }
    public void PlaySeated(float crossFadeTime = 0)
    {
        this.PlayAnimation(seatIdleStateName, crossFadeTime);
    }
    public void PlayVechileHit(float crossFadeTime = 0)
    {
        this.PlayAnimation(idleVehicleHitStateName, crossFadeTime);
    }
    public void PlayWalk() {
        danceAnimator.CrossFade("IdleWalk", 0.1f);
    }
    public void PlayAnimation(string stateName,float crossFadeTime = 0)
    {
        if (crossFadeTime > 0)
        {
            this.danceAnimator.CrossFade(stateName, crossFadeTime);
        }
        else {
            this.danceAnimator.Play(stateName);
        }
    }
	/// <summary>
	/// 方法废弃，请调用重写类型 WalkToTarget(Transform[] points, WalkingState targetWalk, float targetDelayTime = 0)
	/// </summary>
	/// <param name="points">Points.</param>
	/// <param name="getInFlag">If set to <c>true</c> get in flag.</param>
    public void WalkToTarget(Transform[] points, bool getInFlag)
    {
        // Unlike the other overloads, this one leaves delayTime and preWalkingState as they were.
        walkingState = getInFlag ? WalkingState.GetOn : WalkingState.GetOff;
        walkPoints = points;
        walkToTarget = true;
        PlayWalk();
        // If the figure lies on the positive local-x side of the last point, the walk starts from
        // the second-to-last point. Otherwise the figure is moved horizontally onto the first
        // point and then set onto whatever a downward raycast hits.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(this.transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            nowPoint = 0;
            this.transform.position = new Vector3(walkPoints[0].position.x, this.transform.position.y, walkPoints[0].position.z);
            RaycastHit groundHit;
            if (Physics.Raycast(this.transform.position, -this.transform.up, out groundHit))
            {
                this.transform.position = groundHit.point;
            }
        }
    }

	public void WalkToTarget(Transform[] points, WalkingState targetWalk, float targetDelayTime = 0,int skipPointCount = -1)
	{
		// The points are copied because the list overload removes entries from the list it
		// receives.
		List<Transform> pointsList = new List<Transform> ();
		pointsList.AddRange (points);
		WalkToTarget (pointsList, targetWalk, targetDelayTime,skipPointCount);
	}
	public void WalkToTarget(List<Transform> points, WalkingState targetWalk, float targetDelayTime = 0,int skipPointCount = -1)
	{
		// preWalkingState changes only on a real state change, so restarting the same state after
		// a delay keeps the earlier value.
		if (this.walkingState != targetWalk)
		{
			preWalkingState = this.walkingState;
			this.walkingState = targetWalk;
		}
		this.delayTime = targetDelayTime;
		this.nowPoint = 0;
		// The figure is placed on point skipPointCount-1, clamped into the list, and that many
		// leading points are dropped. Example: 5 points and skipPointCount 3 give index 2, a jump
		// to point 2, and removal of points 0 and 1. The default -1 neither moves nor skips.
		if (skipPointCount >= 0) {
			skipPointCount = Mathf.Clamp (skipPointCount-1, 0, points.Count - 1);
			this.transform.position = points [skipPointCount].position;
			this.transform.rotation = points [skipPointCount].rotation;
		}
		for (int i = 0; points.Count > 0 && i < skipPointCount; i++) {
			points.RemoveAt (0);
		}
		this.walkPoints = points.ToArray ();
		// With a positive delay the walk is only armed here; Update starts it when the delay runs
		// out.
		if (targetDelayTime <= 0) {
			this.walkToTarget = true;
			PlayWalk ();
		}
	}

    public void PlayByeAudio()
    {
        // Plays with probability playAudioRate (40% at the default 0.4), picking one clip name at
        // random.
        if (UnityEngine.Random.Range(0f, 1f) < playAudioRate)
        {
            if (byeAudio != null && byeAudio.Length > 0)
            {
                string targetAudio = byeAudio[UnityEngine.Random.Range(0, byeAudio.Length)];
                MasterAudio.PlaySound(targetAudio);
            }
        }
    }
    public void PlayHelloWithRandom()
    {
        if (UnityEngine.Random.Range(0f, 1f) < playAudioRate)
        {
            if (helloAudio != null && helloAudio.Length > 0)
            {
                string targetAudio = helloAudio[UnityEngine.Random.Range(0, helloAudio.Length)];
                MasterAudio.PlaySound(targetAudio);
            }
        }
    }

    void Update()
    {
        CheckRandomPlayAudio();
        if (this.walkingState != WalkingState.None)
        {
            // The delay shrinks by SpeedScale times the frame time. When it reaches zero, the
            // array overload is called with no delay and no skip, which resets nowPoint to 0 and
            // starts the walk animation.
            if (delayTime > 0)
            {
                delayTime -= Time.deltaTime * SpeedScale;
                if (delayTime <= 0)
                {
                    WalkToTarget(walkPoints, walkingState);
                }
            }
        }
        if(walkingState ==  WalkingState.WalkForward)
        {
            if (delayTime <= 0)
            {
                Vector3 posiblePosition = this.transform.position + this.transform.forward * walkForwardSpeed * SpeedScale * Time.deltaTime;
                posiblePosition = this.GetGroundPosition(posiblePosition);
                // Height gaps beyond a small tolerance are eased at 4 × walkUpSpeed per second
                // instead of snapped. Example: walkUpSpeed 0.5 gives a 0.025 tolerance and a 2
                // units/s climb or drop.
                if (this.transform.position.y > posiblePosition.y + walkUpSpeed * 0.05f)
                {
                    posiblePosition.y = this.transform.position.y;
                    posiblePosition.y += -4 * walkUpSpeed * Time.deltaTime;
                }
                else if (this.transform.position.y < posiblePosition.y - walkUpSpeed * 0.05f)
                {
                    posiblePosition.y = this.transform.position.y;
                    posiblePosition.y += 4 * walkUpSpeed * Time.deltaTime;
                }
                this.transform.position = posiblePosition;
            }
        }
        else  if (walkingState == WalkingState.GetOn || walkingState == WalkingState.GetOff)
        {
            if (delayTime <= 0)
            {
                // Forward is aimed at the waypoint only to read the target yaw. The rotation is
                // then restored and turned toward that yaw at 300 degrees per second, so the
                // figure stays upright and turns smoothly.
                Quaternion preQuanterion = this.transform.rotation;
                this.transform.forward = walkPoints[nowPoint].position - this.transform.position;
                Vector3 angle = new Vector3(0, this.transform.eulerAngles.y, 0);
                this.transform.rotation = preQuanterion;
                this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.Euler(angle), 300f * Time.deltaTime);
                
                this.transform.Translate(0, 0, walkForwardSpeed * SpeedScale * Time.deltaTime);
                
                currentDistanceVector = this.transform.position - walkPoints[nowPoint].position;
                currentDistanceVector.y = 0;
                // Far from the waypoint, the ground here and the ground detectAdvanceTime ahead
                // are both sampled and the higher is used, so the figure starts rising before a
                // step. Near the waypoint, the ground under the waypoint is the target.
                if (currentDistanceVector.magnitude > walkForwardSpeed * detectAdvanceTime)
                {
                    newTargetPosition = this.GetGroundPosition(this.transform.position);
                    forwardTargetPoisiton = this.GetGroundPosition(this.transform.position + this.transform.forward * walkForwardSpeed * detectAdvanceTime);
                    if (forwardTargetPoisiton.y > newTargetPosition.y)
                    {
                        newTargetPosition.y = forwardTargetPoisiton.y;
                    }
                }
                else
                {
                    newTargetPosition = this.GetGroundPosition(walkPoints[nowPoint].position);
                }
                // With walkUpSpeed 0.5 and a 0.02 s frame, the figure moves at most 0.02 units up
                // or down per frame.
                float useOffsetHeightValue = Mathf.Clamp(newTargetPosition.y - this.transform.position.y, -2 * walkUpSpeed * Time.deltaTime, 2 * walkUpSpeed * Time.deltaTime);
                this.transform.Translate(0, useOffsetHeightValue, 0);
                currentDistanceVector = this.transform.position - walkPoints[nowPoint].position;
                currentDistanceVector.y = 0;
                if (currentDistanceVector.magnitude < thresholdValue)
                {
                    if (walkingState == WalkingState.GetOn)
                    {
                        // While boarding, the reached point's name decides whether the uphill
                        // animation plays for the next leg.
                        this.CheckUpHillWalkState(walkPoints[nowPoint]);
                        nowPoint++;
                        if (nowPoint == walkPoints.Length)
                        {
                            FinishWalk(this.finishGetOnTweenTime);
                        }
                    }
                    else {
                        nowPoint++;
                        if (nowPoint == walkPoints.Length)
                        {
                            FinishWalk(this.finishGetOffTweenTime);
                        }
                    }
                }
            }
        }
    }

    private void CheckRandomPlayAudio()
    {
        // preInBusState follows inBusSpace only on the transition that fits the state. Entering
        // while boarding may play a hello, and leaving while getting off may play a bye. Other
        // changes leave the two flags unequal.
        if (this.walkingState == WalkingState.GetOn)
        {
            if (inBusSpace != this.preInBusState)
            {
                if (!this.preInBusState)
                {
                    this.preInBusState = inBusSpace;
                    this.PlayHelloWithRandom();
                }
            }
        }
        else if (this.walkingState == WalkingState.GetOff)
        {
            if (inBusSpace != this.preInBusState)
            {
                if (this.preInBusState)
                {
                    this.preInBusState = inBusSpace;
                    this.PlayByeAudio();
                }
            }
        }
    }
    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return SetGroundPosition.GetGroundPosition(sourcePosition,this.groundDetectOffset, this.groundLayer.value);
    }
    
    public void HandUp()
    {
        // Unlike PlayHelloWithRandom, a hello clip always plays here when any are set.
        danceAnimator.CrossFade("HandUp", 0.1f);

        if (helloAudio != null && helloAudio.Length > 0)
        {
            string targetAudio = helloAudio[UnityEngine.Random.Range(0, helloAudio.Length)];
            MasterAudio.PlaySound(targetAudio);
        }
    }

	/// <summary>
	/// 走到前方 
	/// </summary>
	public void WalkToForward()
	{
		walkingState = WalkingState.WalkForward;
		PlayWalk();
	}
	/// <summary>
	/// 恢复走路后的状态显示
	/// </summary>
	public void RecoverWalkFinishAnimaition()
	{
		this.walkingState = WalkingState.None;
		PlayIdle();
	}
    #region PathFlowLogic
    public void FinishWalk(float tweenTime = 0)
    {
        walkToTarget = false;
        nowPoint = walkPoints.Length;
        if (walkingState != WalkingState.None)
        {
            preWalkingState = walkingState;
        }

        if (walkingState == WalkingState.GetOn)
        {
            // An empty seated state name hides the figure on boarding instead of seating it.
            if (string.IsNullOrEmpty(this.seatIdleStateName))
            {
                gameObject.SetActive(false);
            }
            else {
                this.PlayAnimation(seatIdleStateName, tweenTime);
            }
            // Without a tween time the figure snaps to the last point's rotation and ground
            // position. With one, a boarding figure stays where it arrived.
            if (tweenTime <= 0)
            {
                this.transform.rotation = walkPoints[walkPoints.Length - 1].rotation;
                newTargetPosition = this.GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                this.transform.position = newTargetPosition;
            }
        }
        else if (walkingState == WalkingState.GetOff)
        {
            if (tweenTime <= 0)
            {
                this.transform.rotation = walkPoints[walkPoints.Length - 1].rotation;
                newTargetPosition = this.GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                this.transform.position = newTargetPosition;
            }
            else
            {
                // SetUpdate(false) keeps these tweens on scaled time, so they pause with
                // Time.timeScale.
                this.transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, tweenTime).SetUpdate(false);
                newTargetPosition = this.GetGroundPosition(walkPoints[walkPoints.Length - 1].position);
                this.transform.DOMove(newTargetPosition, tweenTime).SetUpdate(false);
            }
            this.PlayIdle(tweenTime);
        }
        currentDistanceVector = this.transform.position - walkPoints[walkPoints.Length - 1].position;
        currentDistanceVector.y = 0;
        walkingState = WalkingState.None;
    }
    public void SkipWalk()
    {
        // Finishing with no tween time snaps the figure straight to its end pose.
        delayTime = -1;
        this.FinishWalk();
        this.FinishWalk(0.5f);
    }
    public float CaculateWalkTime(Transform[] points, Transform startPosition = null)
    {
        float targetValue = 0;
        float distanceSum = 0;
        Vector3 checkDirection;
        // The first leg, from startPosition to points[0], is measured horizontally and counts as
        // zero without a start; later legs use full 3D distance. SpeedScale is ignored. Example: 2
        // m to the first point and then 3 m, at speed 1, gives 5 s.
        for (int i = 0; i < points.Length; i++)
        {
            if (i == 0)
            {
                if (startPosition != null)
                {
                    checkDirection = startPosition.position - points[i].position;
                    checkDirection.y = 0;
                }
                else
                {
                    checkDirection = Vector3.zero;
                }
            }
            else
            {
                checkDirection = points[i].position - points[i - 1].position;
            }
            distanceSum += checkDirection.magnitude;
        }
        targetValue = distanceSum / this.walkForwardSpeed;
        return targetValue;
    }
    float targetDistance;
    public float GetDistanceOffset(Transform target)
    {
        targetDistance = 0;
        targetIndex = -1;
        Vector3 offsetVector = Vector3.zero;
        for (int i = 0; i < walkPoints.Length; i++)
        {
            if (walkPoints[i] == target)
            {
                targetIndex = i;
                break;
            }
        }
        // A target at or ahead of nowPoint gives a positive value: the horizontal distance from
        // here to walkPoints[nowPoint] plus the horizontal legs up to the target. Example: 2 m to
        // point 1 and legs of 4 and 1 m to a target at index 3 give 7.
        if (nowPoint <= targetIndex)
        {
            offsetVector = this.transform.position - walkPoints[nowPoint].position;
            offsetVector.y = 0;
            targetDistance += offsetVector.magnitude;
            for (int i = (nowPoint); i < walkPoints.Length && i <= targetIndex; i++)
            {
                if (i != nowPoint)
                {
                    offsetVector = walkPoints[i].position - walkPoints[i - 1].position;
                    offsetVector.y = 0;
                    targetDistance += offsetVector.magnitude;
                }
            }
        }
        else if (targetIndex >= 0 && nowPoint > targetIndex)
        {
            for (int i = targetIndex; i < walkPoints.Length && i < nowPoint; i++)
            {
                if (i != nowPoint - 1)
                {
                    offsetVector = walkPoints[i + 1].position - walkPoints[i].position;
                    offsetVector.y = 0;
                    targetDistance -= offsetVector.magnitude;
                }
                else
                {
                    offsetVector = this.transform.position - walkPoints[i].position;
                    offsetVector.y = 0;
                    targetDistance -= offsetVector.magnitude;
                }

            }
        }

        return targetDistance;
    }
    int targetIndex = -1;


    public bool InActionState()
    {
        // Any state other than None counts, including a walk still waiting on its delay.
        bool falge = true;
        if (this.walkingState == WalkingState.None)
        {
            falge = false;
        }
        return falge;
    }

    public void CheckUpHillWalkState(Transform targetPoint)
    {
        bool needSetUpHillWalk = false;
        // A point whose Transform name equals uphillWalkStateName switches to the uphill animation
        // with a 0.5 s fade. Any other point switches back to walking if uphill is playing.
        if (targetPoint.name == this.uphillWalkStateName)
        {
            needSetUpHillWalk = true;
        }
        bool currentInUphillWalk = CheckAnimatorState(this.uphillWalkStateName);
        if (needSetUpHillWalk && !currentInUphillWalk)
        {
            this.PlayAnimation(uphillWalkStateName,0.5f);
        }
        else if(!needSetUpHillWalk && currentInUphillWalk){
            this.PlayWalk();
        }
    }
    public bool CheckAnimatorState(string stateName)
    {
        bool currentTypeState = false;

        // A state counts when it is current on layer 0 or is the target of a running transition,
        // so a fade that has just started is not triggered twice.
        if (this.danceAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
        {
            currentTypeState = true;
        }
        if (!currentTypeState)
        {
            if (this.danceAnimator.GetNextAnimatorStateInfo(0).IsName(stateName))
            {
                currentTypeState = true;
            }
        }
        return currentTypeState;
    }
    #endregion //PathFlowLogic
}
