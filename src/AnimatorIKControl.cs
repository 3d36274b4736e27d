/*
 * Drives Animator inverse kinematics from lists set up in the inspector. In each IK pass, every
 * goal entry pins a limb's position and rotation to a target transform, and every hint entry pulls
 * a joint toward a target position, each at its own weight. Entries that are inactive or have no
 * target get weight 0, which leaves that goal or hint to the animation. Weights can be changed at
 * runtime for all entries or only for those matching one goal or hint. The target objects' mesh
 * renderers can be hidden or shown, and Start hides them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One goal entry; its weight is passed unchanged as both the position and the rotation IK weight.
/// </summary>
[System.Serializable]
public class IKConfigure
{
    public bool ikActive = false;
    public AvatarIKGoal targetIk;
    public Transform targetTransform;
    public float weight = 1;
}

[System.Serializable]
public class IKHintConfigure
{
    public bool ikActive = false;
    public AvatarIKHint targetIkHint;
    public Transform targetTransform;
    public float weight = 1;
}

[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour
{
    /// <summary>
    /// Not looked up automatically here; while it is null the IK pass does nothing.
    /// </summary>
    public Animator animator;

    public List<IKConfigure> iKConfigures = new List<IKConfigure>();
    public List<IKHintConfigure> iKHintConfigures = new List<IKHintConfigure>();

    void Start()
    {
        DisableRender();
    }


    [ContextMenu("DisableRender")]
    public void DisableRender()
    {
        ToggleTargetTransformRender(false);
    }

    [ContextMenu("EnableRender")]
    public void EnableRender()
    {
        ToggleTargetTransformRender(true);
    }

    /// <summary>
    /// Only the goal list's targets are toggled, so hint targets keep their renderer state, and
    /// targets without a MeshRenderer are skipped.
    /// </summary>
    private void ToggleTargetTransformRender(bool flag)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            if (iKConfigures[i].targetTransform != null)
            {
                MeshRenderer targetRender = iKConfigures[i].targetTransform.GetComponent<MeshRenderer>();
                if (targetRender != null)
                {
                    targetRender.enabled = flag;
                }
            }
        }
    }


    /// <summary>
    /// Unity calls this during the IK pass, which runs only for animator layers with IK Pass
    /// enabled.
    /// </summary>
    void OnAnimatorIK()
    {
        if (animator != null)
        {
            for (int i = 0; i < this.iKConfigures.Count; i++)
            {
                OnAnimatorIK(this.iKConfigures[i]);
            }
            for (int i = 0; i < this.iKHintConfigures.Count; i++)
            {
                OnAnimatorIKHint(this.iKHintConfigures[i]);
            }
        }
    }

    public void OnAnimatorIK(IKConfigure configure)
    {
        if (configure.ikActive && configure.targetTransform != null)
        {
            animator.SetIKPositionWeight(configure.targetIk, configure.weight);
            animator.SetIKRotationWeight(configure.targetIk, configure.weight);
            animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
            animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);
        }
        else
        {
            // Zero weights mean the animated pose is used for this goal.
            animator.SetIKPositionWeight(configure.targetIk, 0);
            animator.SetIKRotationWeight(configure.targetIk, 0);
        }
    }

    public void OnAnimatorIKHint(IKHintConfigure hintConfigure)
    {
        if (hintConfigure.ikActive && hintConfigure.targetTransform != null)
        {
            animator.SetIKHintPosition(hintConfigure.targetIkHint, hintConfigure.targetTransform.position);
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint, hintConfigure.weight);
        }
        else
        {
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint, 0);
        }
    }


    public void SetIkControlWeight(float targetWeight)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            iKConfigures[i].weight = targetWeight;
        }
    }

    /// <summary>
    /// Every entry with a matching goal is updated, so duplicate entries in the list all change.
    /// </summary>
    public void SetTargetIkControlWeight(AvatarIKGoal targetIk, float targetWeight)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            if (iKConfigures[i].targetIk == targetIk)
            {
                iKConfigures[i].weight = targetWeight;
            }
        }
    }

    public void SetIkHintControlWeight(float targetWeight)
    {
        for (int i = 0; i < iKHintConfigures.Count; i++)
        {
            iKHintConfigures[i].weight = targetWeight;
        }
    }

    public void SetTargetIkHintControlWeight(AvatarIKHint targetIkHint, float targetWeight)
    {
        for (int i = 0; i < iKHintConfigures.Count; i++)
        {
            if (iKHintConfigures[i].targetIkHint == targetIkHint)
            {
                iKHintConfigures[i].weight = targetWeight;
            }
        }
    }
}
