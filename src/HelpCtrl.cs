/*
 * Help screen controller: plays the Help tween when enabled and changes scene to Cover or
 * LevelSelect.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour {



    void OnEnable()
    {
        UITween.ShowTween("Help");
    }
   
    public void OnBack()
    {
        ChangeScene.StartChange("Cover");
    }
    public void OnPlay()
    {
        ChangeScene.StartChange("LevelSelect");
    }

}
