/*
 * Orbits the object by mouse drag and scales it with the scroll wheel, applying yaw X then pitch Y
 * on every GUI event.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public float X;
    public float Y;
    public float Speed=0.2f;
    public float MaxY=60;
    public float MinY=-10;
    void Start()
    {
        transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);
    }
    void Update()
    {

    }

    void OnGUI()
    {
        if (Event.current.type == EventType.MouseDrag)
        {
            // Adding 360 before the modulo keeps the yaw between 0 and 360 when a small drag step
            // is negative.
            X = (X + Speed * Event.current.delta.x+360)%360;
            Y = Mathf.Clamp(Y+Speed * Event.current.delta.y,MinY,MaxY) ;
        }

        if (Event.current.type == EventType.ScrollWheel)
        {
            // Scrolling scales multiplicatively, e.g. delta.y 3 multiplies the scale by 0.99^-3,
            // about 1.03.
            transform.localScale = transform.localScale * Mathf.Pow(.99f, -Event.current.delta.y);
        }
        transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);
    }
}
