/*
 * Turns the attached object from the "TX" and "TY" touch axes, clamps its pitch between 2 and 89
 * degrees, and eases the shown rotation toward that target each frame. A "ResetCamera"
 * notification puts both the target and the shown angle back to the angle held at Start.
 */
using UnityEngine;
using CnControls;

public class CameraTouchCtrl : MonoBehaviour
{
    public Vector3 angle;

    Vector3 nowAngle;

    Vector3 oldAngle;

    public float speed = 0.5f;

    float scale;

    void Start()
    {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");
        //按比例调节速度
        speed = (1280f / Screen.width) * speed;
    }

    //跑酷模式初始状态
    void ResetCamera(NotificationCenter.Notification note)
    {
        nowAngle.y -= ((int)(nowAngle.y / 360) * 360);
        angle = oldAngle;
        nowAngle = angle;
    }

    // Update is called once per frame
    void Update()
    {
        // The -3 term turns the yaw by 3 degrees per second even when there is no touch input.
        angle.y += CnInputManager.GetAxis("TX") * speed * Time.deltaTime - 3 * Time.deltaTime;
        angle.x -= CnInputManager.GetAxis("TY") * speed * Time.deltaTime;

        //上下角度限制
        if (angle.x > 89)
        {
            angle.x = 89;
        }
        if (angle.x < 2)
        {
            angle.x = 2;
        }
        nowAngle = Vector3.Lerp(nowAngle, angle, 5 * Time.deltaTime);
        transform.eulerAngles = nowAngle;
    }
}
