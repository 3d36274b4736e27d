/*
 * Pulls one IK limb goal onto the target's offset point and rotation. After each enable, the
 * weight rises from zero by 2 per second and reaches full after half a second.
 */
using UnityEngine;

public class SetIKPosition : MonoBehaviour {
    
    public Transform target;
    public Animator animator;
    public AvatarIKGoal type;
    public Vector3 offset;

    float weight = 0;
    Vector3 pos;

    // Use this for initialization
    void Start () {
       
	
	}

    void OnEnable()
    {
        weight = 0;
    }

    void OnAnimatorIK()
    {
        if (target == null) return;


        pos = target.TransformPoint(offset);
        weight =  Mathf.MoveTowards(weight, 1,2*Time.deltaTime);

        animator.SetIKPositionWeight(type, weight);
        animator.SetIKPosition(type, pos);
        animator.SetIKRotation(type, target.rotation);


    }

    void OnDrawGizmos()
    {

        
    }
}
