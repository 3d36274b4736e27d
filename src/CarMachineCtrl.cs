/*
 * Drives a truck's cockpit and exterior details each frame from input and the RCCCarControllerV2
 * component: reverse light and D/R text, brake light and brake sound, gauge needles, steering
 * wheel rotation, and running mission statistics in CarParkGameRule.single.ingameMission. Start
 * gets the shared on-screen TruckUi, either CarParkGameRule's or one spawned from the
 * "MobileCarControl" resource, and wires its buttons to handlers for turn signals, wipers,
 * headlights, horn, engine and radio. All turn signals share one state, backFlashType.
 * StartBackFreash sets it, and a repeating BackFreash invoke reads it to blink lights, cockpit
 * icons and button sprites. At the end of each Update the first-person flag is read again and used
 * to choose which renderer and object lists are shown and which chassis lean is applied.
 */
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using UnityEngine.UI;
using DG.Tweening;

public class CarMachineCtrl : MonoBehaviour
{

	public CarControlUI carControlUi;

	[Header("驾驶室:")]
	public bool currentInDrivingCapViewFlag;
	/// <summary>
	/// x goes to chassisHorizontalLean and y to chassisVerticalLean; ToggleRenderers uses this pair
	/// in the driving cab view and the next pair otherwise.
	/// </summary>
	public Vector2 chassisDrivingViewLeanSensitivity=new Vector2(4,4);
	public Vector2 chassisVehicleViewLeanSensitivity=new Vector2(4,1);

	/// <summary>
	/// The driving cab lists are enabled exactly when the vehicle lists are disabled, and the other
	/// way round.
	/// </summary>
	public List<Renderer> drivingCapViewRendererList = new List<Renderer>();
	public List<GameObject> drivingCapViewObjectList = new List<GameObject>();
	public List<Renderer> vehicleViewRendererList = new List<Renderer>();
	public List<GameObject> vehicleViewObjectList = new List<GameObject>();

	[Header("外部设备:")]
	public GameObject leftBackLight;//后 左 转 灯
	public GameObject rightBackLight;//后 右 转 灯
	public GameObject backRunLight;//后 运 行 灯
	public GameObject breakLight;//刹 车 灯
	public Transform swperRight;//右 雨刷
	/// <summary>
	/// Extra wiper transforms use the same target and end rotations and duration as their main
	/// wiper.
	/// </summary>
	public Transform[] additionSwperRightList;
	public Transform swperLeft;//左 雨刷
	public Transform[] additionSwperLeftList;
	public GameObject nearLight;//近 光 灯
	public GameObject farLight;//远 光 灯

	/// <summary>
	/// Length of one sweep; with yoyo looping, a full out-and-back stroke takes twice this.
	/// </summary>
	public float swperTweenDuration = 0.5f;//雨刷动画时间
	public Vector3 swperRightTargetRotation = new Vector3(0, 0, -84);//右 雨刷 运行角度
	public Vector3 swperRightEndRotation = new Vector3(0, 0, 0);//右 雨刷 结束角度
	public Vector3 swperLeftTargetRotation = new Vector3(0, 0, -84);//左 雨刷 运行角度
	public Vector3 swperLeftEndRotation = new Vector3(0, 0, 0);//左 雨刷 结束角度

	[Header("内部设备:")]
	public Image leftFlashUiLight;//转 灯 ui灯
	public Image rightFlashUiLight;//转 灯 ui灯
	public Image nearUiLight;//近 光 ui灯
	public Image farUiLight;//远 光 ui灯
	public Image noLightUi;//无 光 ui

	public Text dirText;//方 向 文字
	public Text speedText;//车 速 表 文 字

	public Transform steeringWheel;//方 向 盘
	public float steeringWheelRotationSpeed=360;//方 向 盘 旋 转 速 度
	/// <summary>
	/// Full axis input maps to this many degrees, so an axis value of 0.5 gives a targetAngle of
	/// 270 at the default 540.
	/// </summary>
	public float steeringWheelMaxRotationValue=540;//方 向 盘 最 大 旋 转 值
	public float targetAngle;//方 向 盘 目 标 角 度
	public float steeringWheelCurrentSpeed;//方 位  当 前 速 度
	public float steeringPreInput;//方 位 上 一 次 输 入 。
	public Transform insideSpeedArrow;//内 部 速度  指针
	public Transform insideRpmArrow;//当 内部 转速 表 指针
	public Transform insideWaterArrow;//内 部 温度 表 指针

	public CarInsideRadio radioui;
	[Header("声音:")]
	public AudioClip flashSoundClip;//转 灯 声 音
	public AudioClip breakSoundClip;//刹 车 声 音

	int backFlashType;//后 灯 闪 烁 类 型  0 无 1 左 转 灯 2 右 转 灯 3 双 闪
	bool backLightIsOn;
	bool swperOn;
	/// <summary>
	/// 0 means lights off, 1 near beam, 2 far beam; OnCarLight cycles through them.
	/// </summary>
	int carLightState;

	TruckUi ui;
	/// <summary>
	/// Arms the stop sound: it is set once local forward speed exceeds 2 and cleared when the sound
	/// plays, so each stop plays it at most once.
	/// </summary>
	bool canBreak;

	AudioSource flashAudio, breakAudio;
	/// <summary>
	/// Current displayed wheel angle, moved toward targetAngle at a limited rate each frame.
	/// </summary>
	float nowWheelAngle;
	RCCCarControllerV2 rCCCarControllerV2;
	Rigidbody rigidBody;
	// Use this for initialization
	void Start ()
	{
		
		leftBackLight.SetActive (false);
		rightBackLight.SetActive (false);
		backRunLight.SetActive (false);
		breakLight.SetActive (false);
		nearUiLight.color = new Color (1, 1, 1, 0);
		farUiLight.color = new Color (1, 1, 1, 0);
		noLightUi.color = new Color (1, 1, 1, 1);
		if (CarParkGameRule.single.truckUI != null) {
			ui = CarParkGameRule.single.truckUI;
		} else {
			ui = ((GameObject)GameObject.Instantiate (Resources.Load ("MobileCarControl"))).GetComponent<TruckUi> ();
		}
		carControlUi = ui.gameObject.GetComponent<CarControlUI> ();
		ui.twoFlashButton.GetComponent<Button> ().onClick.AddListener (TwoFlash);
		ui.leftFlashButton.GetComponent<Button> ().onClick.AddListener (LeftFlash);
		ui.rightFlashButton.GetComponent<Button> ().onClick.AddListener (RightFlash);
		ui.wiperButton.GetComponent<Button> ().onClick.AddListener (OnSwper);
		ui.carLightButton.GetComponent<Button> ().onClick.AddListener (OnCarLight);
		ui.trumpetButton.onClick.AddListener (OnTrumpet);
		ui.engineButton.GetComponent<Button> ().onClick.AddListener (OnEngineStart);
		ui.audioButton.GetComponent<Button> ().onClick.AddListener (OnNextAudio);
		ctrlui = ui.GetComponent<CarControlUI> ();
		flashAudio = RCCCreateAudioSource.NewAudioSource (gameObject, "flashSound", 20, 100, 0, flashSoundClip, true, true, false);
		// Starts muted; Update raises the volume only while a turn signal is on.
		flashAudio.volume = 0;
		breakAudio = RCCCreateAudioSource.NewAudioSource (gameObject, "breakSound", 20, 100, 1, breakSoundClip, false, false, false);
		rCCCarControllerV2 = GetComponent<RCCCarControllerV2> ();
		rigidBody = GetComponent<Rigidbody> ();

		// One second after start, step 0 asks the music rule for the first track and updates the
		// radio UI to match.
		DOVirtual.DelayedCall (1, 
			() => {
				OnNextAudio (0);
			});
		// Called here so the view lists and lean match the flag before the first frame;
		// rCCCarControllerV2 is already assigned, so the lean is applied too.
		ToggleRenderers ();
	}
	void OnNextAudio(){
		OnNextAudio (1);
	}
	/// <summary>
	/// 下一首音乐
	/// </summary>
	/// <param name="step">下一首歌曲种类，0为歌曲列表里的0，1为遍历整个歌曲列表，-1等价于1</param>
	void OnNextAudio(int step){
		// An empty title means nothing plays: the button resets, the title hides and the bars
		// stop; otherwise the title is shown in upper case and the bars animate.
		string s = CarParkGameRule.single. PlayNextMuisc (step);
		if (s == string.Empty) {
			ui.audioButton.ChangeToNormal ();
			ui.audioMusicText.gameObject.SetActive (false);
			radioui.StopPlay ();
		} else {
			ui.audioButton.ChangeToSelect ();
			ui.audioMusicText.gameObject.SetActive (true);
			ui.audioMusicText.text = s.ToUpper ();
			radioui.StartPlay ();
		}
	}
	void OnDisable ()
	{
	}

	private CarControlUI ctrlui;
	// Update is called once per frame
	void Update ()
	{

		//方 向 盘 正 向 开 启 灯 
		if (ui.carRunDir.AxisMultiplier == 1) {//D
			if (backRunLight.activeSelf) {
				backRunLight.SetActive (false);
				ui.dirText.text = "D";
				dirText.text = "D";
			}
		} else {
			backRunLight.SetActive (true);
			ui.dirText.text = "R";
			dirText.text = "R";
		}
		// 刹 车 灯 
		if (CnInputManager.GetAxis ("Jump") == 1) {
			breakLight.SetActive (true);
		} else {
			breakLight.SetActive (false);
		}
		if (GetComponent<RCCCarControllerV2> ().engineRunning) {
			ui.engineButton.ChangeToSelect ();
		} else {
			ui.engineButton.ChangeToNormal ();
		}
		//闪 灯 音 
		if (backFlashType != 0) {
			// The signal sound is muted by volume, not stopped, when the game is paused (time
			// scale 0) or the mixer is silent.
			if (TimeManager.scale != 0 && DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume != 0) {
				flashAudio.volume = 1;
			} else {
				flashAudio.volume = 0;
			}
		} else {
			flashAudio.volume = 0;
		}
		//刹 车 音 
		if (CnInputManager.GetAxis ("Jump") > 0.5f) {
			if (DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume != 0) {
				if (!breakAudio.isPlaying) {
					if (Mathf.Abs (transform.InverseTransformDirection (GetComponent<Rigidbody> ().velocity).z) < 1) {
						if (canBreak) {
							canBreak = false;
							breakAudio.Play ();
						}
					}
				}
			}
		}
		// Re-arming needs a speed above 2 while triggering needs one under 1, so hovering near 1
		// cannot retrigger the sound.
		if (Mathf.Abs (transform.InverseTransformDirection (GetComponent<Rigidbody> ().velocity).z) > 2) {
			canBreak = true;
		}
		// RotateTowards moves Time.deltaTime degrees per frame, which is 1 degree per second, so
		// the temperature needles take about 40 seconds to reach -40 or to fall back to 0.
		if (GetComponent<RCCCarControllerV2> ().speed < 10) {
			ui.waterArrow.localRotation = Quaternion.RotateTowards (ui.waterArrow.localRotation, Quaternion.Euler (0, 0, 0), Time.deltaTime);
			insideWaterArrow.localRotation = Quaternion.RotateTowards (insideWaterArrow.localRotation, Quaternion.Euler (0, 0, 0), Time.deltaTime);
		} else {
			ui.waterArrow.localRotation = Quaternion.RotateTowards (ui.waterArrow.localRotation, Quaternion.Euler (0, 0, -40.0f), Time.deltaTime);
			insideWaterArrow.localRotation = Quaternion.RotateTowards (insideWaterArrow.localRotation, Quaternion.Euler (0, 0, -40.0f), Time.deltaTime);
		}
		// The shown speed is speed*1.5. For example, speed 40 shows 60, turning the outer needle
		// to -82.5 degrees and the inside needle to about -70.7. At 3000 rpm, the outer needle
		// sits at -60 and the inside one at -83.25.
		ui.rpmArrow.localEulerAngles = new Vector3 (0, 0, GetComponent<RCCCarControllerV2> ().engineRPM * -0.02f);
		ui.speedArrow.localEulerAngles = new Vector3 (0, 0, GetComponent<RCCCarControllerV2> ().speed * 1.5f * -1.375f);
		insideRpmArrow.localEulerAngles = new Vector3 (0, 0, GetComponent<RCCCarControllerV2> ().engineRPM * -0.02775f);
		insideSpeedArrow.localEulerAngles = new Vector3 (0, 0, GetComponent<RCCCarControllerV2> ().speed * 1.5f * -1.17857f);
		// The cast truncates, so 59.9 shows as 59.
		ui.speedText.text = (int)(GetComponent<RCCCarControllerV2> ().speed * 1.5f) + "";
		speedText.text = (int)(GetComponent<RCCCarControllerV2> ().speed *1.5f) + "km/h";
		float directValue = CnInputManager.GetAxis ("Horizontal");
		targetAngle = directValue * steeringWheelMaxRotationValue;
		// Current wheel position as a fraction of full lock, on the same scale as the axis input,
		// so the two can be compared below.
		steeringPreInput = nowWheelAngle / steeringWheelMaxRotationValue;
		if (carControlUi.nowType != CtrlChoose.CtrlType.Tilt) {
			steeringWheelCurrentSpeed = steeringWheelRotationSpeed;
		} else {
			// In Tilt mode, an input within 0.1 of the wheel position turns the wheel at 10%
			// speed. For example, with the wheel at 270 of 540 (0.5) and input 0.55, it turns at
			// 36 degrees per second instead of 360.
			if (Mathf.Abs (steeringPreInput - directValue) < 0.1f) {
				steeringWheelCurrentSpeed = steeringWheelRotationSpeed * 0.1f;
			} else {
				steeringWheelCurrentSpeed = steeringWheelRotationSpeed;
			}
		}
		// The per-frame step is capped; at 360 degrees per second and a 0.02 s frame, the wheel
		// moves at most 7.2 degrees.
		nowWheelAngle = Mathf.MoveTowards (nowWheelAngle, targetAngle, steeringWheelCurrentSpeed * Time.deltaTime);
		steeringWheel.localEulerAngles = new Vector3 (steeringWheel.localEulerAngles.x, steeringWheel.localEulerAngles.y, nowWheelAngle);

		//转 灯 开 启 
		if (backFlashType == 1) {
			CarParkGameRule.single.ingameMission.openLeftFlashTime += Time.deltaTime;
		}
		if (backFlashType == 2) {
			CarParkGameRule.single.ingameMission.openRightFlashTime += Time.deltaTime;
		}
		if (backFlashType == 3) {
			CarParkGameRule.single.ingameMission.doubleFlashKeepTime += Time.deltaTime;
		}
		if (swperOn) {
			CarParkGameRule.single.ingameMission.swperKeepTime += Time.deltaTime;
		}
		// Time counts only while the speed is within 1 of maxspeed.
		if (rCCCarControllerV2.speed > rCCCarControllerV2.maxspeed - 1) {
			CarParkGameRule.single.ingameMission.maxSpeedKeepTime += Time.deltaTime;
		}
		// The vertical velocity is dropped, so falling or bouncing adds no distance.
		Vector3 velow = rigidBody.velocity;
		velow.y = 0;
		CarParkGameRule.single.ingameMission.totalRunDistance += velow.magnitude * Time.deltaTime;
		CarParkGameRule.single.ingameMission.nowCarspeed = rCCCarControllerV2.speed;
		// Indices 0, 1 and 2 count time spent in each control scheme of CarControlUI.
		if (ctrlui.nowId == 0) {
			CarParkGameRule.single.ingameMission.arrowCtrlKeeptime+=Time.deltaTime;
		}
		if (ctrlui.nowId == 1) {
			CarParkGameRule.single.ingameMission.wheelCtrlKeepTime += Time.deltaTime;
		}
		if (ctrlui.nowId == 2) {
			CarParkGameRule.single.ingameMission.gravityCtrlKeepTime += Time.deltaTime;
		}
		CheckDrivingCapViewState ();
	}
	public void CheckDrivingCapViewState ()
	{
		currentInDrivingCapViewFlag = CarParkGameRule.single.IsInFirstView;
		ToggleRenderers ();
	}
	[ContextMenu("ToggleRenderers")]
	void ToggleRenderers ()
	{
		if (rCCCarControllerV2 != null) {
			Vector2 lean = currentInDrivingCapViewFlag ? chassisDrivingViewLeanSensitivity : chassisVehicleViewLeanSensitivity;
			rCCCarControllerV2.chassisHorizontalLean = lean.x;
			rCCCarControllerV2.chassisVerticalLean = lean.y;

		}
		ToggleDrivingCapRenderer ();
		ToggleVehicleRenderer ();
	}
	[ContextMenu("ToggleDrivingCapRenderer")]
	public void ToggleDrivingCapRenderer ()
	{
		ToggleRenderer (drivingCapViewRendererList, currentInDrivingCapViewFlag);
		ToggleGameObject (drivingCapViewObjectList, currentInDrivingCapViewFlag);
	}
	[ContextMenu("ToggleVehicleRenderer")]
	public void ToggleVehicleRenderer ()
	{
		ToggleRenderer (vehicleViewRendererList, !currentInDrivingCapViewFlag);
		ToggleGameObject (vehicleViewObjectList, !currentInDrivingCapViewFlag);
	}
	/// <summary>
	/// Null entries are skipped, and enabled is written only when it differs from flag.
	/// </summary>
	public void ToggleRenderer (List<Renderer> rendererList, bool flag)
	{
		for (int i = 0; i < rendererList.Count; i++) {
			if (rendererList [i] != null) {
				if (rendererList [i].enabled != flag) {
					rendererList [i].enabled = flag;
				}
			}
		}
	}
	public void ToggleGameObject (List<GameObject> ObjectList, bool flag)
	{
		for (int i = 0; i < ObjectList.Count; i++) {
			if (ObjectList [i] != null) {
				if (ObjectList [i].activeSelf != flag) {
					ObjectList [i].SetActive (flag);
				}
			}
		}
	}
	#region 表 层 按 钮

	//发 动 机 启 动 
	void OnEngineStart ()
	{
		GetComponent<RCCCarControllerV2> ().KillOrStartEngine ();
	}

	//喇 叭 
	void OnTrumpet ()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("TruckSiren");
	}

	//车 灯 
	void OnCarLight ()
	{
		// Cycles 0→1→2→0. ChangeTo ignores an index beyond the button's icons, so state 2 only
		// shows if carLightButton has at least three sprites.
		carLightState++;
		if (carLightState > 2) {
			carLightState = 0;
        }
		ui.carLightButton.ChangeTo (carLightState);
		if (carLightState == 0) {
			nearLight.SetActive (false);
			farLight.SetActive (false);
			nearUiLight.color = new Color (1, 1, 1, 0);
			farUiLight.color = new Color (1, 1, 1, 0);
			noLightUi.color = new Color (1, 1, 1, 1);
		}
		if (carLightState == 1) {
			nearLight.SetActive (true);
			farLight.SetActive (false);
			nearUiLight.color = Color.green;
			farUiLight.color = new Color (1, 1, 1, 0);
			noLightUi.color = new Color (1, 1, 1, 0);
		}
		if (carLightState == 2) {
			nearLight.SetActive (false);
			farLight.SetActive (true);
			nearUiLight.color = new Color (1, 1, 1, 0);
			noLightUi.color = new Color (1, 1, 1, 0);
			farUiLight.color = Color.blue;
		}
	}

	//雨 刷 
	void OnSwper ()
	{
		// The looping tweens are killed before the return rotation; otherwise the endless yoyo
		// would keep running beside the return tween.
		if (swperOn) {
			swperOn = false;
			ui.wiperButton.ChangeToNormal ();
			swperRight.DOKill ();
			swperLeft.DOKill ();	
			swperRight.DOLocalRotate (swperRightEndRotation, swperTweenDuration);
			swperLeft.DOLocalRotate (swperLeftEndRotation, swperTweenDuration);
			for (int i = 0; i < additionSwperRightList.Length; i++) {
				additionSwperRightList [i].DOKill ();
				additionSwperRightList [i].DOLocalRotate (swperRightEndRotation, swperTweenDuration);
			}
			for (int i = 0; i < additionSwperLeftList.Length; i++) {
				additionSwperLeftList [i].DOKill ();
				additionSwperLeftList [i].DOLocalRotate (swperLeftEndRotation, swperTweenDuration);
			}
		} else {
			swperOn = true;
			ui.wiperButton.ChangeToSelect ();
			// An infinite yoyo swings each wiper between its current rotation and the target, back
			// and forth, until OnSwper kills it.
			swperRight.DOLocalRotate (swperRightTargetRotation, swperTweenDuration).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.Linear);
			swperLeft.DOLocalRotate (swperLeftTargetRotation, swperTweenDuration).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.Linear);
			for (int i = 0; i < additionSwperRightList.Length; i++) {
				additionSwperRightList [i].DOLocalRotate (swperRightTargetRotation, swperTweenDuration).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.Linear);
			}
			for (int i = 0; i < additionSwperLeftList.Length; i++) {
				additionSwperLeftList [i].DOLocalRotate (swperLeftTargetRotation, swperTweenDuration).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.Linear);
			}
		}
    }
    #endregion
    #region 转 灯
    public void LeftFlash ()
	{
		StartBackFreash (1);
	}

	public void RightFlash ()
	{
		StartBackFreash (2);
	}

	public void TwoFlash (){
		StartBackFreash (3);
	}

	/// <summary>
	/// Clears both lights, cancels blinking and resets all three buttons first. Pressing the active
	/// type again sets it to 0 (off). A different type restarts the sound and blinks every 0.496 s
	/// from 0.01 s, so switching from left to right needs only one press.
	/// </summary>
	public void StartBackFreash (int type)
	{
		leftBackLight.SetActive (false);
		rightBackLight.SetActive (false);
		backLightIsOn = false;
		CancelInvoke ("BackFreash");
		ui.leftFlashButton.ChangeToNormal ();
		ui.rightFlashButton.ChangeToNormal ();
		ui.twoFlashButton.ChangeToNormal ();
		rightFlashUiLight.color = Color.white;
		leftFlashUiLight.color = Color.white;
		if (type == backFlashType) {
			backFlashType = 0;
		} else { 
			flashAudio.Stop ();
			flashAudio.Play ();
			backFlashType = type;
			InvokeRepeating ("BackFreash", 0.01f, 0.496f);
		}
	}

	/// <summary>
	/// Each tick flips backLightIsOn; type 3 drives both sides and the hazard button.
	/// StartBackFreash resets the flag to false, so the first tick turns the lights on.
	/// </summary>
	void BackFreash ()
	{
		if (backLightIsOn) {
			if (backFlashType == 1 || backFlashType == 3) {
				leftBackLight.SetActive (false);
				leftFlashUiLight.color = UnityEngine.Color.white;
			}
			if (backFlashType == 2 || backFlashType == 3) {
				rightBackLight.SetActive (false);
				rightFlashUiLight.color = UnityEngine.Color.white;
			}
			if (backFlashType == 1) {
				ui.leftFlashButton.ChangeToNormal ();
			}
			if (backFlashType == 2) {
				ui.rightFlashButton.ChangeToNormal ();
			}
			if (backFlashType == 3) {
				ui.twoFlashButton.ChangeToNormal ();
			}
			backLightIsOn = false;
		} else {
			if (backFlashType == 1 || backFlashType == 3) {
				leftBackLight.SetActive (true);
				leftFlashUiLight.color = Color.green;
			}
			if (backFlashType == 2 || backFlashType == 3) {
				rightBackLight.SetActive (true);
				rightFlashUiLight.color = Color.green;
			}
			if (backFlashType == 1) {
				ui.leftFlashButton.ChangeToSelect ();
			}
			if (backFlashType == 2) {
				ui.rightFlashButton.ChangeToSelect ();
			}
			if (backFlashType == 3) {
				ui.twoFlashButton.ChangeToSelect ();
			}
			backLightIsOn = true;
		}
	}
#endregion
	void OnCollisionEnter(Collision collision){
		// Contacts with no points or a relative speed under 5 are ignored; a harder hit shakes the
		// camera, plays a hit sound if busRoadInfo exists and counts a hit.
		if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < 5) {
			return;
		}
		CarParkGameRule.single.followCamera.ShakeCamera (0.5f, 1, 50, 90, false);
		if (CarParkGameRule.single.busRoadInfo != null) {
			CarParkGameRule.single.busRoadInfo.PlayVechileHit ();
		}
		CarParkGameRule.single.ingameMission.AddHit ();
		// An extra NPC hit is counted when the other collider's layer name is "NpcCar".
		if (LayerMask.LayerToName (collision.collider.gameObject.layer) == "NpcCar") {
			CarParkGameRule.single.ingameMission.AddNpcHit ();
		}
	}
}
