/*
 * Builds the follow-camera rig and a camera tween in code and drives them through Host frames.
 * SmoothFollow keeps its pivot on the target and eases its yaw toward the target's yaw. The
 * AnchorPoint child takes the current view's offset and distance. A fade-timed switch changes the
 * view only once the screen is dark, and a shake moves only the camera child. LPCameraTween plays
 * its parts in turn and runs its end callback whether it finishes or End stops it, and an override
 * view changes only the follower's working copy.
 */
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
        // Left inactive until the target and views are set, so the follow script starts with both
        // in place.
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
        // The rig starts on the Far view.
        follow.nowFollowData = follow.cameraList[0];
        go.SetActive(true);
        return follow;
    }

    /// <summary>
    /// Compares vectors by distance, because positions reached by easing or interpolation are
    /// rarely exact.
    /// </summary>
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
        // The anchor sits at the view's offset (y 3) and at its distance behind the pivot (z -10).
        Near(new Vector3(0, 3, -10), follow.transform.Find("AnchorPoint").localPosition);
        Assert.Equal(90f, follow.transform.eulerAngles.y, 1);

        // The bus drives on and turns: the pivot keeps to it and swings round after it.
        bus.position = new Vector3(30, 0, 20);
        bus.eulerAngles = new Vector3(0, 180, 0);
        Host.Frame();
        Near(bus.position, follow.transform.position);
        // After one frame the pivot has only begun turning from 90 toward 180; six seconds later
        // it has settled at 180.
        Assert.InRange(follow.transform.eulerAngles.y, 91f, 120f);
        Host.Run(6f);
        Assert.Equal(180f, follow.transform.eulerAngles.y, 0);

        // The near view comes in when the screen is dark.
        follow.ChangeCameraByNameWithFade("Near", 0.5f);
        Host.Run(0.4f);
        // With a 0.5 s fade the view has not changed at 0.4 s but has by 0.55 s, when the fade's
        // alpha is above 0.8.
        Assert.Equal("Far", follow.nowFollowData.name);
        Host.Run(0.15f);
        Assert.Equal("Near", follow.nowFollowData.name);
        Assert.True(Object.FindObjectOfType<FadeEffect>().nowalpha > 0.8f);
        Near(new Vector3(0, 0, -4), follow.transform.Find("AnchorPoint").localPosition);
        Host.Run(0.6f);
        // The fade object removes itself once the screen has faded back.
        Assert.Null(Object.FindObjectOfType<FadeEffect>());

        follow.ShakeCamera(0.5f);
        Host.Run(0.2f);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Host.Run(0.4f);
        // A 0.5 s shake leaves the camera off its rest point midway and puts it back at zero
        // afterwards.
        Assert.Equal(Vector3.zero, camera.localPosition);
    }
    [Fact]
    public void J29_CameraTweenPlaysItsPartsInTurnAndEndStopsIt()
    {
        Host.Reset();
        LPCameraTween tween = new GameObject("SchoolCamera").AddComponent<LPCameraTween>();
        // The first part has no start position set; at 0.5 s the test expects the camera about
        // halfway to x 10.
        tween.animList.Add(new AnimationInfo(0) { _EndPosition = new Vector3(10, 0, 0) });
        tween.animList.Add(new AnimationInfo(1) { _StartPosition = new Vector3(10, 0, 0), _EndPosition = new Vector3(10, 0, 10), _EndRotation = new Vector3(0, 90, 0), durationTime = 2 });
        int ends = 0;
        tween.Play(() => ends++);
        Host.Run(0.5f);
        Near(new Vector3(5, 0, 0), tween.transform.position, 0.5f);
        Host.Run(1.5f);
        // One second into the two-second second part, the camera is halfway along z and halfway
        // through its 90 degree turn.
        Near(new Vector3(10, 0, 5), tween.transform.position, 0.5f);
        Assert.Equal(45f, tween.transform.eulerAngles.y, 0);
        Assert.Equal(0, ends);
        Host.Run(1.5f);
        Near(new Vector3(10, 0, 10), tween.transform.position);
        Assert.Equal(1, ends);
        Assert.False(tween.GetAnimationState());

        tween.Play(() => ends++);
        Host.Run(0.5f);
        tween.End();
        Vector3 stopped = tween.transform.position;
        Host.Run(1f);
        Assert.Equal(stopped, tween.transform.position);
        // End halts the tween where it stands and still runs the end callback.
        Assert.Equal(2, ends);
        Assert.False(tween.animList[0].nowPlaying);
    }

    [Fact]
    public void J29_AnOverriddenViewThatTurnsLeavesItsStoredViewAsSet()
    {
        Host.Reset();
        SmoothFollow follow = FollowCamera(new GameObject("Bus").transform, out _);
        OverrideLanvozaCamera turning = new GameObject("Override").AddComponent<OverrideLanvozaCamera>();
        turning.cameraData = new SmoothFollowData { name = "Far", distance = 8, useLineRotate = true, rotateSpeed = new Vector3(0, 30, 0) };
        Host.Frame();
        turning.OverrideTargetData(follow);
        Host.Run(1f);
        Assert.InRange(follow.nowFollowData.angleOffset.y, 25f, 35f);
        // After a second at 30 degrees a second, the working view has turned about 30 degrees,
        // while the stored Far view keeps a zero angle offset.
        Assert.Equal(Vector3.zero, follow.ReturnCamera("Far").angleOffset);
    }
}
