using UnityEngine;

/// <summary>
/// A one-time hint on a three-state button. Its first click marks the button chosen, opens the
/// first-purchase flow on the scene's TopBarW and destroys the hint. OnDestroy removes the listener
/// so the button no longer calls into the destroyed object.
/// </summary>
public class GarageTip : MonoBehaviour {
    public ThreeStateButton targetButton;
    void Start()
    {
        targetButton._button.onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        targetButton.SetChoosed(true);
        GameObject.FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        targetButton._button.onClick.RemoveListener(OnClick);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
