/*
 * Drives one background traffic car along a chain of traffic points. In the run state it steers
 * toward its target, sticks to the ground, moves forward and picks the next point when close,
 * slowing when its forward ray finds a barrier. A collision with another physics body stops it for
 * a random time, and leaving the named main trigger destroys it.
 */
using UnityEngine;

public class NpcCar : MonoBehaviour
{
    public enum NpcCarState
    {
        run,
        hit,
        pause
    }
    public TrafficInfoPoint target;
    public float rayDistance = 0.5f;
    public Transform ray;
    public LayerMask groundLayer;
    public LayerMask barrierLayer;
    public float speed = 5;
    public float hitSleepTime = 5;
    public NpcCarState state;
    public float nowSpeed;
    public Transform[] wheels;
    Vector3 point1;
    Vector3 point2;
    TrafficInfoPoint npcCreatPoint;
    SphereCollider npcCarMainTrigger;

    // Start is called before the first frame update
    void Start()
    {

        nowSpeed = speed + Random.Range(0f, 1f);
    }
    // Update is called once per frame
    void Update()
    {
        // Only the run state moves the car; hit and pause leave it still until ChangeToRun
        // restores run.
        switch (state)
        {
            case NpcCarState.run:
                Run();
                break;
            case NpcCarState.hit:
                break;
            case NpcCarState.pause:
                break;
        }
    }
    bool DetectBarrier()
    {
        if (Physics.Raycast(ray.position, ray.forward, rayDistance, barrierLayer))
        {
            return true;
        }
        return false;
    }
    void Pause()
    {

    }
    void Run()
    {
        // The Rigidbody is put to sleep every frame, so the car's motion comes only from the
        // transform changes below.
        GetComponent<Rigidbody>().Sleep();
        transform.forward = Vector3.Lerp(transform.forward,
           (target.transform.position - transform.position).normalized, 2 * Time.deltaTime);
        RaycastHit hit;
        // Casts 20 units straight down from 3 units above the car onto the ground layer; the
        // position snaps to the hit point, while the tilt to the ground normal is only eased in at
        // 5 per second.
        if (Physics.Raycast(transform.position + transform.up * 3f, -transform.up, out hit, 20f, groundLayer))
        {
            var realY = transform.eulerAngles.y;
            var oriRotation = transform.rotation;

            transform.up = hit.normal;
            transform.position = hit.point;
            // Setting up drops the heading, so the saved yaw is reapplied before the target
            // rotation is read.
            transform.Rotate(0f, realY, 0f);

            var finalRotation = transform.rotation;

            transform.rotation = oriRotation;
            transform.rotation = Quaternion.Lerp(transform.rotation, finalRotation, 5f * Time.deltaTime);
        }
        transform.Translate(0, 0, nowSpeed * Time.deltaTime);
        if (DetectReachTarget())
        {
            if (target.nextTrafficPoint != null)
            {
                target = target.nextTrafficPoint;
            }
            else if (target.connnetPoints.Length > 0)
            {
                target = target.connnetPoints[Random.Range(0, target.connnetPoints.Length)];
            }
        }

        if (DetectBarrier())
        {
            // Braking is ten times faster than recovery: from 5 to 0 takes about 0.17 s, and from
            // 0 back to 5 about 1.7 s.
            nowSpeed = Mathf.MoveTowards(nowSpeed, 0, 30 * Time.deltaTime);
        }
        else
        {
            nowSpeed = Mathf.MoveTowards(nowSpeed, speed, 3 * Time.deltaTime);
        }

        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].transform.Rotate(nowSpeed * Time.deltaTime * 100, 0, 0);
        }
    }


    /// <summary>
    /// Height is ignored, so a target 3 across and 4 ahead counts as 5 away and is reached.
    /// </summary>
    bool DetectReachTarget()
    {
        point1 = transform.position;
        point2 = target.transform.position;
        point1.y = 0;
        point2.y = 0;

        if (Vector3.Distance(point1, point2) < 6)
        {
            return true;
        }
        return false;
    }
    void Hit()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (state == NpcCarState.run && collision.rigidbody != null 
            && LayerMask.LayerToName(collision.gameObject.layer)!= "NpcCar")
        {
            nowSpeed = 0;
            state = NpcCarState.hit;
            // The delay is a random float between 2 and hitSleepTime seconds; afterwards nowSpeed
            // climbs from 0 at the normal rate.
            Invoke("ChangeToRun", Random.Range(2, hitSleepTime));
        }
    }

    void OnDrawGizmos()
    {
        if (ray != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(ray.position, ray.position + ray.forward * rayDistance);
        }
    }

    void ChangeToRun()
    {
        state = NpcCarState.run;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "CarMainTrigger")
        {
            DestroySelf();
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
    public void SetCreateInfo(TrafficInfoPoint creatPoint, SphereCollider carMainTrigger)
    {
        npcCreatPoint = creatPoint;
        npcCarMainTrigger = carMainTrigger;
    }
    public bool CheckInRange()
    {
        if (npcCarMainTrigger == null)
            return false;
        // Out of range means farther than 1.5 times the trigger radius, so beyond 60 units for
        // radius 40; having no trigger also counts as out of range.
        if (Vector3.Distance(transform.position, npcCarMainTrigger.transform.position) > npcCarMainTrigger.radius * 1.5f)
        {
            return false;
        }
        return true;
    }
}
