using UnityEngine;

public class HideUiSprite : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (CarParkGameRule.single)
        {
            CarParkGameRule.single.uiCtrl.gameUIControl.Add(gameObject);
        }
    }
}
