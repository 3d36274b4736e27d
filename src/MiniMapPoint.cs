/*
 * Marker data for a tracked object that registers itself with MiniMap.single on Start and enable
 * and unregisters on disable. The map reads its sprite, size, colour, type and alwaysShow to draw
 * and clamp the icon.
 */
using UnityEngine;
using UnityEngine.UI;
public class MiniMapPoint : MonoBehaviour {
	public enum MiniPointType
	{
		Player,
		Other
	}
	public Sprite pointSptite;
	public Image inMiniMapUI;
	public MiniPointType type = MiniPointType.Other;
	public Color uiColor = Color.white;
	public bool alwaysShow  = true;
	public float width = 32;
	public float height = 32;
	void Start () {
		if (MiniMap.single != null) {

			MiniMap.single.AddPoint (this);
		}
	}

	void OnEnable(){
		if (MiniMap.single != null) {
			MiniMap.single.AddPoint (this);
		}
	}

	void OnDisable(){
		if (MiniMap.single != null) {
			MiniMap.single.RemovePoint (this);
		}
	}
}
