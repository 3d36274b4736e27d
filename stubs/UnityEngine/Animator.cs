// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AvatarIKGoal and AvatarIKHint (Unity's
// animation module); not that library. No controller and no poses: the Animator keeps the state
// last played, a cross-fade's target (reached after the fade's length in seconds of host time
// times speed); IK goals and hints are taken and not kept. OnAnimatorIK is not sent by it: a test
// sends that message as the engine would.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] float m_Speed = 1f;
        [NonSerialized] string current = "";
        [NonSerialized] string next;
        [NonSerialized] float clock, clockAt, fadeEnd;

        public float speed
        {
            get { return m_Speed; }
            set { Advance(); m_Speed = value; }
        }

        // Moves the animator's own clock to now and ends a cross-fade whose time is up.
        void Advance()
        {
            clock += (Time.time - clockAt) * m_Speed;
            clockAt = Time.time;
            if (next != null && clock >= fadeEnd)
            {
                current = next;
                next = null;
            }
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Advance();
            current = stateName;
            next = null;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Advance();
            if (stateName == next) return;
            if (transitionDuration <= 0f)
            {
                Play(stateName);
                return;
            }
            next = stateName;
            fadeEnd = clock + transitionDuration;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return new AnimatorStateInfo(current);
        }

        // While no cross-fade runs, the next state is none and matches no name.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return new AnimatorStateInfo(next);
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        internal AnimatorStateInfo(string stateName) { this.stateName = stateName; }

        // Matches the state's name alone or with its layer ("Base Layer.Idle").
        public bool IsName(string name)
        {
            if (stateName == null || name == null) return false;
            return name == stateName || name.EndsWith("." + stateName);
        }
    }

    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }
}
