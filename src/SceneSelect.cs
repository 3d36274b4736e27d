/*
 * Builds the map list with one button per SceneData key and loads each one. It then posts
 * FreashSceneChoose, so the current map's button reports back through FreashInfo. FreashInfo
 * remembers that button and shows its info text, and Sake shakes that button.
 */
using UnityEngine;
using UnityEngine.UI;
public class SceneSelect : MonoBehaviour {
    public LevelListMaker sceneCreator;

    public SceneButton nowButton;

    public Text info;
    // Use this for initialization
    void Start() {

        var allScene = Main.Sington().GetKeysBySchema("SceneData");

       var sceneButtons=  sceneCreator.MakeList(allScene.Count);

        for (int i = 0; i < sceneButtons.Count; i++)
        {
          sceneButtons[i].GetComponent<SceneButton>().LoadData(allScene[i]);
        }

        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");

        // The observer is registered before this post, so the selected button's FreashInfo reply
        // can reach this object.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");

    }

    void FreashInfo(NotificationCenter.Notification note)
    {
        nowButton = note.sender.gameObject.GetComponent<SceneButton>();
        info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
    }

    public void Sake()
    {
        nowButton.GetComponent<UnlockAnimate>().shake();
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover",2);
    }

    public void OnNext()
    {
        Loading.LoadScene("Garage", "Loading");
    }



}
