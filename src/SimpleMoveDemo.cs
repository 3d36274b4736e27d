/*
 * Moves an object straight toward a spline control point at a fixed speed. Within the threshold
 * distance it advances to the next control point, and at a spline's last point it asks an attached
 * TrafficCrossPointInfo for the next target.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class SimpleMoveDemo : MonoBehaviour
{
    public CurvySplineSegment targetPoint;
    public float speed = 3;
    public float thresholdDistance = .5f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (targetPoint != null)
            MoveStep();
    }
    public void MoveStep()
    {
        MoveStep(speed * Time.deltaTime);
    }
    public void MoveStep(float stepDelta, bool checkDistance = true)
    {
        transform.position = Vector3.MoveTowards(transform.position, targetPoint.transform.position, stepDelta);
        if (Vector3.Distance(transform.position, targetPoint.transform.position) < thresholdDistance)
        {
            SetNextPoint();
        }
    }

    [ContextMenu("FixPosition")]
    public void FixPosition()
    {
        // A huge step moves the object onto the target in one call, which then also advances
        // targetPoint.
        MoveStep(1000000, false);
    }

    public void SetNextPoint()
    {
        if (targetPoint == null) return;
        // If the last point has no TrafficCrossPointInfo, the target is kept and the object stays
        // on it.
        if (targetPoint.IsLastControlPoint)
        {
            var crossInfo = targetPoint.GetComponent<TrafficCrossPointInfo>();
            if (crossInfo != null)
            {
                SetTargetPoint(crossInfo.GetNextTarget());
            }
        }
        else
        {
            SetTargetPoint(targetPoint.NextControlPoint);
        }
    }

    public void SetTargetPoint(CurvySplineSegment segment)
    {
        targetPoint = segment;
    }
}
