/*
 * Builds a mini map and loose road tiles in code and steps them through the test host frame by
 * frame. The first test wires the MiniMap fields by hand and lets a MiniMapPoint follow a moving
 * bus. It then opens the big map with a pointer press, which pauses TimeManager.scale, and closes
 * it with the close button, which restores the scale. The second test checks which way a Map tile
 * turns so the road carries on from an incoming direction. Each test starts with Host.Reset, so no
 * scene state carries over from another test.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class J28_MapTests
{
    /// <summary>
    /// Creates a UI object with a RectTransform, parents it without keeping its world position and
    /// places it at (x, y) from the parent's anchor.
    /// </summary>
    static RectTransform Rect(string name, Transform parent, float x = 0, float y = 0)
    {
        RectTransform rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rt.SetParent(parent, false);
        rt.anchoredPosition = new Vector2(x, y);
        return rt;
    }

    // The in-game mini map: its frame, the turning centre, the scrolled map with its image, the corner limits.
    static MiniMap MiniMap()
    {
        GameObject go = new GameObject("MiniMap", typeof(RectTransform));
        // Kept inactive while its fields are assigned, so the component's start-up on activation
        // finds the whole frame already wired.
        go.SetActive(false);
        MiniMap mini = go.AddComponent<MiniMap>();
        mini.center = Rect("Center", go.transform);
        mini.map = Rect("Map", mini.center);
        mini.mapImageRoot = Rect("MapImage", mini.map);
        mini.drager = go.AddComponent<ScrollRect>();
        // The four corner limits sit a thousand units from the centre: top, bottom, left and
        // right.
        mini.limits = new Transform[] { Rect("Top", go.transform, 0, 1000), Rect("Bottom", go.transform, 0, -1000), Rect("Left", go.transform, -1000), Rect("Right", go.transform, 1000) };
        mini.closeButton = Rect("Close", go.transform).gameObject.AddComponent<Button>();
        mini.setTimeScale = true;
        go.SetActive(true);
        return mini;
    }

    [Fact]
    public void J28_BigMapPausesTimeUntilClosed_PointsFollowTheirTargets()
    {
        Host.Reset();
        MiniMap mini = MiniMap();
        MiniMapPoint bus = new GameObject("Bus").AddComponent<MiniMapPoint>();
        bus.transform.position = new Vector3(30, 0, 40);
        Host.Frame();
        // The small map halves world distances: world x 30 and z 40 show as (15, 20).
        Assert.Equal(new Vector2(15, 20), bus.inMiniMapUI.rectTransform.anchoredPosition);
        bus.transform.position = new Vector3(-10, 0, 20);
        bus.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frame();
        Assert.Equal(new Vector2(-5, 10), bus.inMiniMapUI.rectTransform.anchoredPosition);
        // A bus yaw of 90 degrees turns its marker to 270 on the UI z axis, which is the opposite
        // sense.
        Assert.Equal(270f, bus.inMiniMapUI.transform.localEulerAngles.z, 3);

        // A tap on the small map opens the big one and pauses the game.
        mini.OnPointerDown(new PointerEventData(null));
        Assert.Equal(0f, TimeManager.scale);
        Host.Run(0.6f);
        Assert.Equal(mini.openMapSize, mini.GetComponent<RectTransform>().sizeDelta);
        Assert.True(mini.closeButton.gameObject.activeSelf);
        // Once the map is open, the same bus at world (-10, 20) shows one to one instead of
        // halved.
        Assert.Equal(new Vector2(-10, 20), bus.inMiniMapUI.rectTransform.anchoredPosition);
        Assert.Equal(0f, TimeManager.scale);

        mini.closeButton.onClick.Invoke();
        Host.Run(0.6f);
        Assert.Equal(1f, TimeManager.scale);
        Assert.Equal(mini.closeMapScale, mini.scale);
        Assert.False(mini.closeButton.gameObject.activeSelf);
    }

    [Fact]
    public void J28_RoadTileTurnsToContinueTheRoadFromItsData()
    {
        Host.Reset();
        Map straight = new GameObject("Tile").AddComponent<Map>();
        straight.ChooseRotateRandom(new Vector2(1, 0));
        // Given an incoming direction of (1, 0), the straight tile turns 90 degrees and passes the
        // road on in that same direction.
        Assert.Equal(90f, straight.transform.eulerAngles.y, 3);
        Assert.Equal(new Vector2(1, 0), straight.outMapVec);
        Map corner = new GameObject("Corner").AddComponent<Map>();
        corner.is90 = true;
        corner.ChooseRotateRandom(new Vector2(0, 1));
        // Coming north into a corner the road leaves east (as laid) or west (turned a quarter).
        Assert.Equal(corner.transform.eulerAngles.y < 1 ? new Vector2(1, 0) : new Vector2(-1, 0), corner.outMapVec);
    }
}
