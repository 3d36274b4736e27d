/*
 * Switches a D-pad between forward and reverse. OnUp sets the axis multiplier to 1 and shows
 * dButton, OnDown sets it to -1 and shows rButton, and Start applies the forward state.
 */
using UnityEngine;
using CnControls;

public class DirCtrl : MonoBehaviour
{
    public DpadAxis button;
    public TwoStateButton dButton;
    public TwoStateButton rButton;

    // Use this for initialization
    void Start()
    {
        OnUp();
    }
    public void OnUp()
    {
        button.AxisMultiplier = 1;
        rButton.gameObject.SetActive(false);
        dButton.gameObject.SetActive(true);
    }
    public void OnDown()
    {
        rButton.gameObject.SetActive(true);
        dButton.gameObject.SetActive(false);
        button.AxisMultiplier = -1;

    }
}
