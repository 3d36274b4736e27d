using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// 展现关卡上一个还是下一个
/// </summary>
public class ShowLevelPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
