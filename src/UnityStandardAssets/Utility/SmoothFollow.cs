/*
 * Keeps the camera behind and above a target, running in LateUpdate after the target has moved.
 * Yaw and height ease toward the target's values by their damping rates per second. The horizontal
 * distance stays exactly distance, and the camera then looks at the target.
 */
using UnityEngine;


namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10.0f;
        [SerializeField]
        private float height = 5.0f;


        private void Start()
        {}

        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
            {
                return;
            }

            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damping times deltaTime is the fraction moved this frame. With 0 damping that axis
            // never changes, and LerpAngle takes the short way across 360°, so going from 350° to
            // 10° passes through 0°.
            currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

            transform.position = target.position;
            // The camera is pushed back along the eased yaw only, so the target's pitch and roll
            // never tilt the offset.
            transform.position -= currentRotation * Vector3.forward * distance;

            transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

            transform.LookAt (target);
        }
    }
}
