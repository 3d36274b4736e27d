/*
 * A button that moves to sceneName, either through the loading screen or through ChangeScene,
 * depending on isLoad. It hides itself at start when that scene is already loaded.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EnterSceneScript : MonoBehaviour {

    public string sceneName;
    public bool isLoad = true;

	// Use this for initialization
	void Start () {
	
        if(Application.loadedLevelName == sceneName)
        {
            // A zero scale makes the button invisible and unclickable while keeping the object
            // active.
            transform.localScale = Vector3.zero;
        }
	}

    public void OnClick()
    {
        if (isLoad)
            Loading.LoadScene(sceneName);
        else
            ChangeScene.StartChange(sceneName);
    }
}
