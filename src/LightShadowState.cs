/*
 * Shows only the shadow button at currentIndex. NextState advances the index and sets the light's
 * shadow mode to the enum value with that number.
 */
using UnityEngine;

public class LightShadowState : MonoBehaviour {
    public Light targetLight;
    public int currentIndex;
    public GameObject[] shadowbuttons;
	// Use this for initialization
	void Start () {
        SetState(currentIndex);
	}

    public void NextState()
    {
        SetState(currentIndex+1);
        if (targetLight!=null)
        {
            targetLight.shadows = (LightShadows)currentIndex;
        }
    }

    public void SetState(int index)
    {
        if (shadowbuttons.Length!=0)
        {
            // Wraps the index by the button count, so with 3 buttons index 3 becomes 0. With no
            // buttons, currentIndex is left unchanged.
            currentIndex = index%shadowbuttons.Length;
            for (int i = 0; i < shadowbuttons.Length; i++)
            {
                if (shadowbuttons[i]!=null)
                {
                    shadowbuttons[i].SetActive(i == currentIndex);
                }
            }
        }
    }
}
