/*
 * Decides when a car has parked in this area. The center ParkTriger and four Sides triggers count
 * overlaps with the car's "ParkCube". While the center has a hit, no side does, horizontal speed
 * is under 0.1 and, if needDir is set, the car faces within 45 degrees of the area, time
 * accumulates and a ParkInfo bar shows progress. After completeTime seconds, succeed latches, the
 * bar is removed, "ParkOK" is sent with the parked target and ParkCompleteSendMessge is posted. A
 * frame that fails the overlap or speed check resets time.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour
{
    public ParkTriger[] Sides;
    public ParkTriger center;
    public float angle;
    public float time;
    public float progress;
    public bool succeed;
    public GameObject parkinfo;
    public bool needDir;
    private float targetSpeed = 0f;

    public GameObject directionTip;


    public ParkInfo bar;

    public float completeTime = 2f;

    public string ParkCompleteSendMessge = "ParkComplete";

    // Use this for initialization
    void Start()
    {
        SetDirectionTipState(needDir);
    }

    private void SetDirectionTipState(bool directionFlag)
    {
        if (directionTip != null)
        {
            directionTip.SetActive(directionFlag);
        }
    }

    public void SendParkOK()
    {
        SetDirectionTipState(false);
        // SendMessage reaches every component on this object, and having no receiver is allowed.
        gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    // Update is called once per frame
    void Update()
    {
        if (succeed)
        {

            return;
        }
        if (center.hitCount > 0 && !succeed)
        {
            // Speed comes from the Rigidbody on the ParkCube's parent; y is dropped so vertical
            // settling does not count as moving.
            Vector3 speed = center.target.parent.GetComponent<Rigidbody>().velocity;
            speed.y = 0f;
            targetSpeed = speed.magnitude;

            // Sides must hold at least four triggers.
            if (Sides[0].hitCount == 0 && Sides[1].hitCount == 0 && Sides[2].hitCount == 0 &&
                Sides[3].hitCount == 0 && center.hitCount > 0 && targetSpeed < 0.1f)
            {
                if (needDir)
                {
                    // A car facing more than 45 degrees off leaves the timer untouched this frame,
                    // neither advancing nor resetting it.
                    angle = Vector3.Angle(transform.forward, center.target.forward);
                    if (angle > 45)
                    {
                        return;
                    }
                }

                if (!bar)
                {
                    bar = Instantiate(parkinfo).GetComponent<ParkInfo>();
                }
                time += Time.deltaTime;

                if (time >= completeTime)
                {
                    // Time is clamped so progress ends at exactly 1; with completeTime 2, holding
                    // still for 1 second gives progress 0.5.
                    time = completeTime;
                    succeed = true;
                    if (bar)
                    {
                        Destroy(bar.gameObject);
                    }

                    SendParkOK();

                    if (!string.IsNullOrEmpty(ParkCompleteSendMessge))
                    {
                        NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
                    }
                }
                bar.SetBar(progress);
            }
            else
            {
                time = 0;
            }
            // Progress is computed after SetBar, so the bar shows the previous frame's value.
            progress = time / completeTime;
        }
        else if (bar)
        {
            // Leaving the center removes the bar; a new one is created when the conditions next
            // hold.
            Destroy(bar.gameObject);
        }
    }
}
