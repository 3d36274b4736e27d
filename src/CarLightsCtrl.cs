/*
 * Mirrors driver input on the car's lamp objects each frame. The turn lights follow horizontal
 * input only while vertical input is nonzero, and the brake lights follow Jump. A repeating
 * reverse sound plays while the car backs up faster than 2 units per second.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using DarkTonic.MasterAudio;

public class CarLightsCtrl : MonoBehaviour {

	public GameObject[]  breakLight; 
	public GameObject[]  rightLight;
	public GameObject[]  leftLight;

	private bool isBackPlaying = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(CrossPlatformInputManager.GetAxis("Horizontal") > 0 && CrossPlatformInputManager.GetAxis("Vertical") != 0){
			SetLightsOn(rightLight,true);
		}else{
			SetLightsOn(rightLight,false);
		}

		if(CrossPlatformInputManager.GetAxis("Horizontal") < 0 && CrossPlatformInputManager.GetAxis("Vertical") != 0){
			SetLightsOn(leftLight,true);
		}else{
			SetLightsOn(leftLight,false);
		}

		if(CrossPlatformInputManager.GetButton("Jump")){
			SetLightsOn(breakLight,true);
		}else{
			SetLightsOn(breakLight,false);
		}

		if(CrossPlatformInputManager.GetAxis("Vertical") < 0){
			// The velocity is converted to local space, so a negative z means moving backward
			// relative to the car's facing.
			if(transform.InverseTransformVector(GetComponent<Rigidbody>().velocity).z < -2){
				// isBackPlaying keeps InvokeRepeating from stacking; the sound starts after 0.1 s
				// and repeats every second.
				if(!isBackPlaying){
					isBackPlaying = true;
					InvokeRepeating("PlayBackSound",0.1f,1);
				}
			}else{
				if(isBackPlaying){
					isBackPlaying = false;
					CancelInvoke("PlayBackSound");
				}
			}
		}else{
			if(isBackPlaying){
				isBackPlaying = false;
				CancelInvoke("PlayBackSound");
			}
		}
	}

	void PlayBackSound() {
		MasterAudio.PlaySound3DAtVector3("CarBackSound",transform.position);
	}

	public void SetLightsOn(GameObject[] array,bool isOn = true){
		for(int i = 0; i < array.Length;i++){
			array[i].SetActive(isOn);
		}
	}
}
