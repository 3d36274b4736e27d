/*
 * Drives the driver's animator from the horizontal input. A positive axis cross-fades to
 * DriveTurnRight, a negative one to DriveTurnLeft and zero to IdleDrive, each over 0.1 seconds.
 */
using UnityEngine;
using CnControls;

public class DriverMan : MonoBehaviour
{
    Animator animator;
    float oldAxis;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        if(CnInputManager.GetAxis("Horizontal")>0)
        {
            // Checking the current state on layer 0 stops the cross-fade from restarting every
            // frame while that clip is already playing.
            if(!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnRight"))
            {
                animator.CrossFade("DriveTurnRight", 0.1f);
            }
        }
        if (CnInputManager.GetAxis("Horizontal") < 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"))
            {
                animator.CrossFade("DriveTurnLeft", 0.1f);
            }
        }
        if(CnInputManager.GetAxis("Horizontal")==0)
        {
            if(!animator.GetCurrentAnimatorStateInfo(0).IsName("IdleDrive"))
            {
                animator.CrossFade("IdleDrive", 0.1f);
            }
        }
        oldAxis = CnInputManager.GetAxis("Horizontal");
    }
}
