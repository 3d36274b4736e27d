/*
 * 重力控制: 显示时把设备左右的倾斜 (Input.acceleration.x) 写进 CnControls 的方向虚拟轴
 */
using UnityEngine;
using CnControls;

public class TiltCtrl : MonoBehaviour
{
	private VirtualAxis valueAxis;

	void OnEnable ()
	{
		// The axis is created once and reused, so enabling the component again registers the same
		// object.
		if (valueAxis == null)
			valueAxis = new VirtualAxis ("Horizontal");
		CnInputManager.RegisterVirtualAxis (valueAxis);
	}

	void OnDisable ()
	{
		// Reset to 0 before unregistering, so the last tilt does not stay on the axis.
		valueAxis.Value = 0;
		CnInputManager.UnregisterVirtualAxis (valueAxis);
	}

	void Update ()
	{
		// For example, a tilt x of 1.3 is clamped to 1.
		valueAxis.Value = Mathf.Clamp (Input.acceleration.x, -1f, 1f);
	}
}
