/*
 * Stores the chosen control scheme under the "CtrlType" PlayerPrefs key and shows only the
 * matching marker in yess. yess needs an entry for every stored index, or Freash throws.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {

	public CtrlType nowType;
	public GameObject[] yess;
	public int nowChoose;
	public enum CtrlType : int{
		Buttons,
		SteeringWheel,
		Tilt
	}
	void Start()
	{
		nowChoose =PlayerPrefs.GetInt ("CtrlType", 0);
		nowType = (CtrlType)nowChoose;
		Freash ();
	}
	void Freash()
	{
		for (int i = 0; i < yess.Length; i++) {
			yess [i].SetActive (false);
		}
		yess [nowChoose].SetActive (true);
	}
	public void Choose1()
	{Choose (0);}
	public void Choose2()
	{Choose (1);}
	public void Choose3()
	{Choose (2);}
	public void Choose(int id)
	{
		nowChoose = id;

		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		nowType = (CtrlType)id;
		Freash ();
	}
}
