using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class TLJHear : MonoBehaviour
{
    float nowangel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        nowangel = Mathf.MoveTowards(nowangel, CrossPlatformInputManager.GetAxis("Horizontal") * 10, 50 * Time.deltaTime);
        transform.localEulerAngles = new Vector3(-90, nowangel, 0f);
    }
}
