/*
 * Applies the saved look and handling of the car record named CarName. The current paint and wheel
 * textures are loaded from Resources/CarTex onto the body and wheel materials. An
 * RCCCarControllerV2 on this object, if present, gets a steer angle and top speed scaled by
 * upgrade level. Awake applies this once and subscribes to "FreashPartyBusSurface" notifications,
 * so it can be reapplied later.
 */
using UnityEngine;
using GameDataEditor;

public class PartyBus : MonoBehaviour
{
    public Material body;
    public Material wheel;
    public GameObject[] borads;
    public GameObject[] boradHolders;
    public Transform lan;
    public GameObject nowConnetBody;
    public GDECarData cardata;
    public string CarName = "car1";
    void Awake()
    {
        FreashPartyBusSurface();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
    }
    public void FreashPartyBusSurface()
    {
        Main.Sington().GetGameDate().TryGetCustom(CarName, out cardata);

        if (cardata != null)
        {
            Texture tex = Resources.Load("CarTex/" + cardata.nowpaint.resouce) as Texture;
            body.SetTexture("_MainTex", tex);

            tex = Resources.Load("CarTex/" + cardata.nowwheel.resouce) as Texture;
            wheel.SetTexture("_MainTex", tex);

            if (GetComponent<RCCCarControllerV2>() != null)
            {
                // Both stats grow linearly with level; for example, handl 30, handlAdd 2 and
                // nowLevel 3 give a steer angle of 36.
                GetComponent<RCCCarControllerV2>().steerAngle = (cardata.handl + (cardata.nowLevel * cardata.handlAdd));
                GetComponent<RCCCarControllerV2>().maxspeed = (cardata.speed + (cardata.nowLevel * cardata.speedAdd));
            }
        }
    }
}
