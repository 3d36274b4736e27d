// Stand-in for RCCCarControllerV2 (the Realistic Car Controller plugin); not that library. No
// physics: each frame it reads the CN Controls axes (Vertical gas, Horizontal steer, Jump brake)
// while it can be controlled and the engine runs, and moves and turns its transform itself,
// keeping the Rigidbody's velocity and the speed (km/h) and engine RPM the game reads.
using CnControls;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning = true;
    public float speed;
    public float maxspeed = 120f;
    public float steerAngle = 40f;
    public float engineRPM;
    public float chassisHorizontalLean;
    public float chassisVerticalLean;
    public float acceleration = 20f;
    float forwardSpeed;

    void Update()
    {
        float gas = canControl && engineRunning ? CnInputManager.GetAxis("Vertical") : 0f;
        float steer = canControl ? CnInputManager.GetAxis("Horizontal") : 0f;
        float brake = canControl ? CnInputManager.GetAxis("Jump") : 0f;
        forwardSpeed += gas * acceleration * Time.deltaTime;
        forwardSpeed = Mathf.MoveTowards(forwardSpeed, 0f, (brake * acceleration * 2f + (gas == 0f ? 2f : 0f)) * Time.deltaTime);
        forwardSpeed = Mathf.Clamp(forwardSpeed, -maxspeed / 3f, maxspeed);
        transform.Rotate(0f, steer * steerAngle * Mathf.Clamp(forwardSpeed / 10f, -1f, 1f) * Time.deltaTime, 0f);
        Vector3 velocity = transform.forward * forwardSpeed / 3.6f;
        transform.position += velocity * Time.deltaTime;
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null) body.velocity = velocity;
        speed = Mathf.Abs(forwardSpeed);
        engineRPM = engineRunning ? 800f + speed / maxspeed * 6200f : 0f;
    }

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }
}
