/*
 * On enable, slides the main camera in half a second to the local position that ReadTarget
 * captured.
 */
using UnityEngine;
using DG.Tweening;
public class ShowCarCameraInfo : MonoBehaviour
{

    public Vector3 targetPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
        Camera.main.transform.DOLocalMove(targetPosition, 0.5f);
    }

    [ContextMenu("ReadTarget")]
    void ReadTargetCamera()
    {
        targetPosition = Camera.main.transform.localPosition;
    }
}
