/*
 * Holds the on-screen driving controls and gauges that CarMachineCtrl wires up and drives, and
 * mirrors button states onto extra copies. Each frame it reads the stateId of every primary
 * TwoStateButton (hazard, left, right, wiper and car light) and passes it through ChangeTo to each
 * button in the matching Additions array. The copies therefore show the same sprite index as their
 * primary within a frame. ChangeTo does nothing when the state and sprite already match, so
 * repeating the copy each frame changes nothing until a primary changes.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class TruckUi : MonoBehaviour
{
	public TwoStateButton twoFlashButton;
	public TwoStateButton[] twoFlashButtonAdditions;
	public TwoStateButton leftFlashButton;
	public TwoStateButton[] leftFlashButtonAdditions;
	public TwoStateButton rightFlashButton;
	public TwoStateButton[] rightFlashButtonAdditions;
	public TwoStateButton wiperButton;
	public TwoStateButton[] wiperButtonAdditions;
	public TwoStateButton carLightButton;
	public TwoStateButton[] carLightButtonAdditions;
	public TwoStateButton audioButton;
	public Text audioMusicText;
	public Button trumpetButton;
	public TwoStateButton engineButton;
	/// <summary>
	/// CarMachineCtrl reads AxisMultiplier from this: 1 is shown as D, any other value as R with
	/// the reverse light on.
	/// </summary>
	public DpadAxis carRunDir;
	public Transform speedArrow;
	public Transform rpmArrow;
	public Transform waterArrow;
	public Text speedText;
	public Text dirText;

	// Update is called once per frame

	void Update () {
		if (twoFlashButtonAdditions.Length > 0) {
			for (int i = 0; i < twoFlashButtonAdditions.Length; i++) {
				twoFlashButtonAdditions [i].ChangeTo (twoFlashButton.stateId);
			}
		}
		if (leftFlashButtonAdditions.Length > 0) {
			for (int i = 0; i < leftFlashButtonAdditions.Length; i++) {
				leftFlashButtonAdditions [i].ChangeTo (leftFlashButton.stateId);
			}
		}
		if (rightFlashButtonAdditions.Length > 0) {
			for (int i = 0; i < rightFlashButtonAdditions.Length; i++) {
				rightFlashButtonAdditions [i].ChangeTo (rightFlashButton.stateId);
			}
		}
		if (wiperButtonAdditions.Length > 0) {
			for (int i = 0; i < wiperButtonAdditions.Length; i++) {
				wiperButtonAdditions [i].ChangeTo (wiperButton.stateId);
			}
		}
		if (carLightButtonAdditions.Length > 0) {
			for (int i = 0; i < carLightButtonAdditions.Length; i++) {
				carLightButtonAdditions [i].ChangeTo (carLightButton.stateId);
			}
		}
	}
}
