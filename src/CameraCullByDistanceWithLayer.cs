/*
 * Hands the camera its per-layer culling distances at Start, one entry for each of Unity's 32
 * layers; DefaultData and FreashData fill entries with the camera's far clip distance.
 */
using UnityEngine;

public class CameraCullByDistanceWithLayer : MonoBehaviour
{
	[SerializeField]
	public string[] layerName = new string[32];
	[SerializeField]
	public float[] cullDistance = new float[32];
	void Start()
	{
		GetComponent<Camera>().layerCullDistances = cullDistance;
	}
	/// <summary>
	/// 初始化距离数组,为相机的远裁距离.
	/// </summary>
	public void DefaultData()
	{
		for (int i = 0; i < cullDistance.Length; i++) {
			cullDistance [i] = GetComponent<Camera> ().farClipPlane;
		}
	}
	/// <summary>
	/// 检测距离数组中 如果数值 小于等于 0 的话,替换成相机的远裁距离.
	/// </summary>
	public void FreashData()
	{
	
		for (int i = 0; i < cullDistance.Length; i++) {
			// Zero or negative entries are replaced and positive ones are kept; with a far clip of
			// 1000, an entry of -5 becomes 1000.
			if (cullDistance [i] <= 0) {
				cullDistance [i] = GetComponent<Camera> ().farClipPlane;
			}
		}
	}
}
