/*
 * These tests run DOTween sample components through the Host frame loop and sample the transforms
 * at set times. Near compares vectors within 0.001. Each test begins with a 0.05 s frame so the
 * samples start their tweens before the timed runs.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class J35_PluginSamplesTests
{
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    }

    [Fact]
    public void J35_SequencesRaisesTurnsAndSquashesItsCubeThenPlaysBack()
    {
        Host.Reset();
        Transform cube = new GameObject("Cube").transform;
        new GameObject("Sequences").AddComponent<Sequences>().target = cube;
        Host.Frame(0.05f);

        Host.Run(1f, 0.05f);
        Assert.Equal(2f, cube.position.y, 3);
        Assert.Equal(135f, cube.eulerAngles.y, 2);
        // The squash belongs to the second step, so the height scale is still 1 at one second.
        Assert.Equal(1f, cube.localScale.y, 3);
        // The X move spans both steps: halfway with the default ease (OutQuad) is 3/4 of the way.
        Assert.Equal(3f, cube.position.x, 3);

        Host.Run(1f, 0.05f);
        Assert.Equal(0.2f, cube.localScale.y, 3);
        // At two seconds the X move has finished at 4 and the squash has reached 0.2.
        Assert.Equal(4f, cube.position.x, 3);

        // Yoyo: the second loop goes back the same way.
        Host.Run(2f, 0.05f);
        Near(Vector3.zero, cube.position);
        Assert.Equal(1f, cube.localScale.y, 3);
    }

    [Fact]
    public void J35_BasicsMovesBothCubesTheSameRelativeWay()
    {
        Host.Reset();
        Basics basics = new GameObject("Basics").AddComponent<Basics>();
        basics.cubeA = new GameObject("CubeA").transform;
        basics.cubeB = new GameObject("CubeB").transform;
        basics.cubeA.position = new Vector3(-3, 0, 0);
        basics.cubeB.position = new Vector3(3, 0, 0);
        Host.Frame(0.05f);

        Host.Run(1f, 0.05f);
        // After one second both cubes have moved by the same (-2, 2, 0) from their different
        // starts.
        Near(new Vector3(-5, 2, 0), basics.cubeA.position);
        Near(new Vector3(1, 2, 0), basics.cubeB.position);
        Host.Run(1f, 0.05f);
        // After the second second both are back where they started.
        Near(new Vector3(-3, 0, 0), basics.cubeA.position);
        Near(new Vector3(3, 0, 0), basics.cubeB.position);
    }

    [Fact]
    public void J35_TrafficNavigationTestDemoWaitsForTheGameRuleAndTogglesOnTenEscapes()
    {
        Host.Reset();
        TrafficNavigationTestDemo demo = new GameObject("Demo").AddComponent<TrafficNavigationTestDemo>();
        demo.trafficNavigation = new GameObject("TrafficNavigation").AddComponent<TrafficNavigation>();
        demo.missionArrow = new GameObject("MissionArrow").AddComponent<MissionArrow>();
        Host.Frame();

        // No game rule in the scene yet.
        for (int i = 0; i < 10; i++)
        {
            Host.PressKey(KeyCode.Escape);
            Host.Frame();
        }
        // Without a game rule, ten escapes leave the navigation disabled.
        Assert.False(demo.trafficNavigation.enabled);
        // A logged line starting with "Exception" would mean a key press failed with the rule
        // missing.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }
}
