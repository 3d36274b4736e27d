using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J29_CameraTests
{
    // The follow camera as the in-game scene holds it: the pivot with SmoothFollow, its AnchorPoint
    // and the camera under it, following the bus with a far and a near view.
    static SmoothFollow FollowCamera(Transform target, out Transform camera)
    {
        GameObject go = new GameObject("FollowCamera");
        go.SetActive(false);
        Transform anchor = new GameObject("AnchorPoint").transform;
        anchor.SetParent(go.transform, false);
        camera = new GameObject("Camera").transform;
        camera.SetParent(anchor, false);
        camera.gameObject.AddComponent<Camera>();
        SmoothFollow follow = go.AddComponent<SmoothFollow>();
        follow.target = target;
        follow.cameraList = new List<SmoothFollowData>
        {
            new SmoothFollowData { name = "Far", distance = 10, positionOffset = new Vector3(0, 3, 0) },
            new SmoothFollowData { name = "Near", distance = 4, useShake = true },
        };
        follow.nowFollowData = follow.cameraList[0];
        go.SetActive(true);
        return follow;
    }

    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected.x + "," + expected.y + "," + expected.z + ", got " + actual.x + "," + actual.y + "," + actual.z);
    }

    [Fact]
    public void J29_FollowsItsTarget_ChangesViewAfterTheFade_ShakesAndSettles()
    {
        Host.Reset();
        Transform bus = new GameObject("Bus").transform;
        bus.position = new Vector3(10, 0, 20);
        bus.eulerAngles = new Vector3(0, 90, 0);
        Transform camera;
        SmoothFollow follow = FollowCamera(bus, out camera);
        Host.Frame();
        Near(bus.position, follow.transform.position);
        Near(new Vector3(0, 3, -10), follow.transform.Find("AnchorPoint").localPosition);
        Assert.Equal(90f, follow.transform.eulerAngles.y, 1);

        // The bus drives on and turns: the pivot keeps to it and swings round after it.
        bus.position = new Vector3(30, 0, 20);
        bus.eulerAngles = new Vector3(0, 180, 0);
        Host.Frame();
        Near(bus.position, follow.transform.position);
        Assert.InRange(follow.transform.eulerAngles.y, 91f, 120f);
        Host.Run(6f);
        Assert.Equal(180f, follow.transform.eulerAngles.y, 0);

        // The near view comes in when the screen is dark.
        follow.ChangeCameraByNameWithFade("Near", 0.5f);
        Host.Run(0.4f);
        Assert.Equal("Far", follow.nowFollowData.name);
        Host.Run(0.15f);
        Assert.Equal("Near", follow.nowFollowData.name);
        Assert.True(Object.FindObjectOfType<FadeEffect>().nowalpha > 0.8f);
        Near(new Vector3(0, 0, -4), follow.transform.Find("AnchorPoint").localPosition);
        Host.Run(0.6f);
        Assert.Null(Object.FindObjectOfType<FadeEffect>());

        follow.ShakeCamera(0.5f);
        Host.Run(0.2f);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Host.Run(0.4f);
        Assert.Equal(Vector3.zero, camera.localPosition);
    }
}
