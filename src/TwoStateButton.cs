/*
 * Swaps an Image's sprite by index from an icon array and records the index in stateId, which
 * TruckUi copies to mirror buttons; CarCameraButton only carries a camera name.
 */
using UnityEngine;

using UnityEngine.UI;
public class CarCameraButton:MonoBehaviour{
    public string cameraName;
}
public class TwoStateButton : MonoBehaviour
{
	public string buttonName;
	public int stateId;
	public Sprite[] icons;
	private Image _targetImage;
	/// <summary>
	/// Fetched from the same GameObject on first use and cached afterwards.
	/// </summary>
	Image targetImage{
		get{ 
			if (_targetImage == null) {
				_targetImage = gameObject.GetComponent<Image> ();
			}
			return _targetImage;
		}
	}
	[ContextMenu("ChangeToNormal")]
	public void ChangeToNormal(){
		ChangeTo (0);
	}
	[ContextMenu("ChangeToSelect")]
	public void ChangeToSelect(){
		ChangeTo (1);
	}
	public void ChangeTo(int id){
		// Ids at or beyond icons.Length are ignored. The sprite check also restores an icon
		// changed elsewhere while stateId stayed the same.
		if (id < icons.Length) {
			if (id != stateId || targetImage.sprite != icons [id]) {
				stateId = id;
				targetImage.sprite = icons [id];
				targetImage.SetNativeSize ();
			}
		}
	}
}
