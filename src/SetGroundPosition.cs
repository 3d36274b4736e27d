/*
 * Drops an object onto the ground below it. A vertical ray around its position finds the highest
 * qualifying hit on groundLayer, and the object is placed upOffset above that point. It runs in
 * Awake, in Start, after a DOTween delay in play mode, or from the context menu.
 */
using UnityEngine;
using DG.Tweening;
class SetGroundPosition : MonoBehaviour
{
    public LayerMask groundLayer;
    public bool setTOGroundInAwake;
    public bool setTOGroundStart;
    public float delayTime;

    public int groundDetectOffset = 1;
    public float upOffset = 0.05f;
    public Vector3 groundPosiiton = Vector3.zero;

    void Awake()
    {
        if (setTOGroundInAwake) SetTOGround();
    }

    void Start()
    {
        if (setTOGroundStart) SetTOGround();
    }

    [ContextMenu("SetTOGround")]
    public void SetTOGround()
    {
        if (delayTime > 0 && Application.isPlaying)
        {
            DOVirtual.DelayedCall(delayTime, () => { SetToGroundPosiiton(gameObject, upOffset); });
        }
        else
        {
            SetToGroundPosiiton(gameObject, upOffset);
        }
    }

    void SetToGroundPosiiton(GameObject targetObject, float targetUpOffset)
    {
        // Deactivating the object first takes its own colliders out of physics, so the ray cannot
        // hit the object itself.
        targetObject.SetActive(false);
        groundPosiiton = GetGroundPosition(targetObject.transform.position) + targetUpOffset * Vector3.up;
        targetObject.transform.position = groundPosiiton;
        targetObject.SetActive(true);
    }

    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return GetGroundPosition(sourcePosition, groundDetectOffset, groundLayer);
    }

    public static Vector3 GetGroundPosition(Vector3 sourcePosition, float detectOffset, int layerMask)
    {
        // When nothing qualifies, the result is detectOffset below the source; e.g. source y 5
        // with offset 1 casts from y 6 down 2 units and returns y 4 if there is no hit.
        Vector3 resultPosition = sourcePosition - Vector3.up * detectOffset;

        RaycastHit[] resultHits = Physics.RaycastAll(sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2, layerMask);

        for (int i = 0; i < resultHits.Length; i++)
        {
            // Skips trigger colliders unless their name contains Ground.
            if (resultHits[i].collider.isTrigger && !resultHits[i].collider.name.Contains("Ground")) continue;
            if (resultHits[i].point.y > resultPosition.y) resultPosition = resultHits[i].point;
        }

        return resultPosition;
    }

}
