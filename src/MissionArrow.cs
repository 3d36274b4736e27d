/*
 * Places an arrow at target on every late update, turns it on the horizontal plane toward
 * lookTarget and applies angleOffset. It hides itself with zero scale when there is no lookTarget,
 * when show is off, or when the flat distance is under 20 or over 5000.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour {
    public Transform target;
    public Transform lookTarget;
    public Vector3 angleOffset;
    public float value1 = 15;
    public float value2 = 20;
    public Material arrowMat;
    public bool show = true;
    // Use this for initialization
    void Start () {

    }

    public void ChangeColor(Color color)
    {
        arrowMat.SetColor("_Color",color);
    }

    private Vector3 point;
    private Vector3 point2;
    void LateUpdate()
    {
        if (lookTarget == null)
        {
            this.transform.localScale = Vector3.zero;
            return;
        }
        transform.position = target.position;
        transform.LookAt(lookTarget.transform.position);
        transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
        transform.Rotate(angleOffset);

        #region ShowAndHide
        point = lookTarget.transform.position;
        point.y = transform.position.y;
        if (Vector3.Distance(point,transform.position)<20|| Vector3.Distance(point, transform.position)>5000)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
        if (show ==false)
        {
            transform.localScale = Vector3.zero;
        }
        #endregion

        #region Rotate
        // Tilt follows the angle between the flat forward vectors of target and the arrow. At 90
        // degrees, v is 0, so the x tilt is 0 and the z tilt is value2 (20). At 0 or 180, v is 1,
        // giving x value1 (15) and z 0. The new offset takes effect on the next frame.
        point = target.forward;
        point.y = 0;point = point.normalized;
        point2 = transform.forward;
        point2.y = 0; point2 = point2.normalized;
        float angle = Vector3.Angle(point, point2) - 90;
        float v = Mathf.Abs(angle)/ 90;
        angleOffset.x = v * value1;
        angleOffset.z = (1-v)*value2;
        #endregion
    }
}
