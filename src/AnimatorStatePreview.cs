/*
 * Plays or cross-fades named states on an assigned Animator, and holds lists of state names and
 * clips for use in the inspector.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimatorStatePreview : MonoBehaviour
{
    public Animator targetAnimator;
    public List<string> stateList = new List<string>();
    public List<AnimationClip> animationClips = new List<AnimationClip>();

    public float crossfadeTime = 0.5f;


    public void PlayState(string stateName)
    {
        targetAnimator.Play(stateName);
    }

    public void CrossState(string stateName, float transitionDuration)
    {
        targetAnimator.CrossFade(stateName, transitionDuration);
    }

    public static List<T> GetSelectedTypeObject<T>() where T : UnityEngine.Object
    {
        return new List<T>();
    }

    /// <summary>
    /// Returns the text after the last '/', or, only when there is no '/', the text after the last
    /// '\\'. For example, "Anims/Run.anim" gives "Run.anim", and a name with neither separator is
    /// returned unchanged.
    /// </summary>
    static string GetFileName(string source)
    {
        if (source.LastIndexOf("/") != -1)
        {
            source = source.Substring(source.LastIndexOf("/") + 1);
        }
        else if (source.LastIndexOf("\\") != -1)
        {
            source = source.Substring(source.LastIndexOf("\\") + 1);
        }

        return source;
    }
}
