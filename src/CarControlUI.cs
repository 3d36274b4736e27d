/*
 * Keeps one control-scheme object active out of contrls, chosen from the saved "CtrlType"
 * preference (default 0), and records its index and enum value for other scripts to read.
 */
using UnityEngine;


public class CarControlUI : MonoBehaviour
{
    public GameObject[] contrls;
    // Use this for initialization
    void Start ()
	{
        NotificationCenter.DefaultCenter.AddObserver (this, "FreashCtrl");
        // Posting right after subscribing runs FreashCtrl once at startup, so the saved scheme
        // applies before any later posts.
        NotificationCenter.DefaultCenter.PostNotification (this, "FreashCtrl");

	}
	public void FreashCtrl(NotificationCenter.Notification info){
		ChangeCtrl (PlayerPrefs.GetInt ("CtrlType", 0));
	}
	public int nowId;
	public CtrlChoose.CtrlType nowType;
	public void ChangeCtrl(int id){
		for (int i = 0; i < contrls.Length; i++) {
			contrls [i].SetActive (false);
		}
		// id must be a valid index into contrls; nowType is a plain cast, so the enum's numeric
		// values must follow the order of contrls.
		contrls [id].SetActive (true);
		nowId = id;
		nowType = (CtrlChoose.CtrlType)id;
	}
	[ContextMenu("ChangeTo1")]
	public void ChangeTo1(){
		ChangeCtrl (0);
	}
	[ContextMenu("ChangeTo2")]
	public void ChangeTo2(){
		ChangeCtrl (1);
	}
	[ContextMenu("ChangeTo3")]
	public void ChangeTo3(){
		ChangeCtrl (2);
	}
}
