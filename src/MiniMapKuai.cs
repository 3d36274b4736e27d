/*
 * Registers this object with MiniMap.single as a block icon on Start and on every enable, and
 * destroys that icon when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapKuai : MonoBehaviour {
	public Image inMiniMapUI;
	public Sprite mapSprite;
	public float size = 130;
	public Color uiColor = Color.white;
	void Start () {
		if (MiniMap.single != null) {
			MiniMap.single.AddMapKuai (this);
		}
	}
	void OnEnable(){
		if (MiniMap.single != null) {
			MiniMap.single.AddMapKuai (this);
		}
	}
	void OnDisable(){
		if (MiniMap.single != null) {
			Destroy (inMiniMapUI.gameObject);
		}
	}
}
