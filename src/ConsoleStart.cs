/*
 * Toggles the shared ConsoleCenter on each Return key press, activating its GameObject before
 * ShowConsole and deactivating it after HideConsole, with isShowConsole deciding which call comes
 * next.
 */
using UnityEngine;
using VelreNex;
public class ConsoleStart : MonoBehaviour {

	bool isShowConsole;
	public void ShowConsole()
	{
			isShowConsole = true;
			ConsoleCenter.Instance.gameObject.SetActive(true);
			ConsoleCenter.Instance.ShowConsole();
	}
	public void HideConsole()
	{
			isShowConsole = false;
			ConsoleCenter.Instance.HideConsole();
			ConsoleCenter.Instance.gameObject.SetActive(false);
	}
		// Use this for initialization
		void Start() {

		}

		// Update is called once per frame
		void Update()
		{
				if (Input.GetKeyDown(KeyCode.Return))
				{
						if (isShowConsole)
						{
								HideConsole();
						}
						else
						{
								ShowConsole();
						}
				}
		}
}
