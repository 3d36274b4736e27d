/*
 * These tests cover level-design tools on Curvy splines: mesh makers for planes, fences and roads,
 * a connector that merges splines, a segment splitter, ground and pivot placement, a rotation
 * filter for a selector, and an OBJ exporter. Helpers build splines from points, add makers reset
 * to their defaults, and compute each triangle's face normal so that winding can be checked.
 */
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class J34_LevelDesignTests
{
    static CurvySpline Spline(string name, params Vector3[] points)
    {
        CurvySpline spline = new GameObject(name).AddComponent<CurvySpline>();
        spline.Add(points);
        return spline;
    }

    /// <summary>
    /// Reset is called by hand so the maker starts from its defaults before a test changes single
    /// fields.
    /// </summary>
    static T Maker<T>(CurvySpline spline) where T : CurvySplineMeshMaker
    {
        T maker = spline.gameObject.AddComponent<T>();
        maker.Reset();
        return maker;
    }

    // The face normal of each triangle, as the renderer sees it (clockwise is the front).
    static Vector3[] FaceNormals(Mesh mesh)
    {
        Vector3[] v = mesh.vertices;
        int[] t = mesh.triangles;
        // Triangle i uses indices i*3 to i*3+2. For the plane's first triangle, (0,0,8) cross
        // (4,0,8) is (0,32,0), which normalizes to up.
        return Enumerable.Range(0, t.Length / 3)
            .Select(i => Vector3.Cross(v[t[i * 3 + 1]] - v[t[i * 3]], v[t[i * 3 + 2]] - v[t[i * 3]]).normalized).ToArray();
    }

    [Fact]
    public void J34_PlaneMakerBuildsAMeshOnTheSplinesPoints()
    {
        Host.Reset();
        CurvySpline spline = Spline("Parking", new Vector3(0, 0, 0), new Vector3(0, 0, 8), new Vector3(4, 0, 8), new Vector3(4, 0, 0));
        // The assert below expects the control point positions passed through
        // InverseTransformPoint, so moving the object checks that the maker writes local-space
        // vertices.
        spline.transform.position = new Vector3(100, 0, 50);
        CurvySplinePlaneMaker maker = Maker<CurvySplinePlaneMaker>(spline);
        maker.textureUnitSize = new Vector2(2, 4);

        maker.UpdateMesh();

        Mesh mesh = spline.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(spline.ControlPoints.Select(cp => spline.transform.InverseTransformPoint(cp.Position)), mesh.vertices);
        // Point 2 is (4,0,8) locally; 4/2 and 8/4 give (2,2).
        Assert.Equal(new Vector2(2, 2), mesh.uv[2]);
        // The quad is a fan from vertex 0. The second triangle gives (4,0,8) cross (4,0,0) =
        // (0,32,0), also up.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
        Assert.All(FaceNormals(mesh), n => Assert.Equal(Vector3.up, n));
        // The collider holds the same mesh instance as the filter.
        Assert.Same(mesh, spline.GetComponent<MeshCollider>().sharedMesh);
    }

    [Fact]
    public void J34_AFenceWithBothHasFrontAndBackFaces()
    {
        Host.Reset();
        CurvySpline spline = Spline("Fence", new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(10, 0, 0));
        CurvySplineFenceMaker maker = Maker<CurvySplineFenceMaker>(spline);
        maker.fenceHeight = 2;
        maker.UpdateMesh();
        Mesh front = spline.GetComponent<MeshFilter>().sharedMesh;
        // There are two vertices per control point, bottom then top, so index 3 is the top of the
        // middle point at height 2.
        Assert.Equal(6, front.vertices.Length);
        Assert.Equal(new Vector3(5, 2, 0), front.vertices[3]);
        // Three points give two quads, which is four triangles, all facing -z.
        Assert.All(FaceNormals(front), n => Assert.Equal(-Vector3.forward, n));

        maker.normalDirection = NormalDirection.Both;
        maker.UpdateMesh();
        Vector3[] normals = FaceNormals(spline.GetComponent<MeshFilter>().sharedMesh);
        // Both keeps the four front triangles and adds four with the opposite winding.
        Assert.Equal(8, normals.Length);
        Assert.Equal(4, normals.Count(n => n == -Vector3.forward));
        Assert.Equal(4, normals.Count(n => n == Vector3.forward));
    }

    [Theory]
    [InlineData(CurvySplineConnectorType.LastConnectFirst, 10, 20, new[] { 0f, 10, 20 })]
    [InlineData(CurvySplineConnectorType.FirstConnectFirst, 0, -10, new[] { -10f, 0, 10 })]
    [InlineData(CurvySplineConnectorType.LastConnectLast, 20, 10, new[] { 0f, 10, 20 })]
    public void J34_ConnectorJoinsTwoSplinesWhoseEndsMeet(CurvySplineConnectorType type, float bFirst, float bLast, float[] joined)
    {
        Host.Reset();
        CurvySplineConnector connector = new GameObject("Roads").AddComponent<CurvySplineConnector>();
        CurvySpline a = Spline("A", new Vector3(0, 0, 0), new Vector3(10, 0, 0));
        // The meeting ends are a little apart, within connectMaxOffset.
        CurvySpline b = Spline("B", new Vector3(bFirst, 0, 0.2f), new Vector3(bLast, 0, 0.2f));
        CurvySpline far = Spline("Far", new Vector3(0, 0, 50), new Vector3(10, 0, 50));
        foreach (CurvySpline s in new[] { a, b, far }) s.transform.SetParent(connector.transform);
        // Reset runs before the type is set, so every other connector setting is a default.
        connector.Reset();
        connector.targetConnectType = type;

        connector.ConnectCurvySplines();
        // A frame passes before the checks so that B's removal has taken effect, even if it waits
        // for the end of a frame.
        Host.Frame();

        Assert.False(b);
        Assert.True(far);
        // Only three x values remain, so the meeting point appears once. Example:
        // FirstConnectFirst puts B's far end at -10 ahead of A's 0 and 10.
        Assert.Equal(joined, a.ControlPoints.Select(cp => cp.Position.x));
        Assert.Equal(2, far.ControlPointCount);
    }

    [Fact]
    public void J34_RoadMakerLaysARoadOfItsWidthAlongTheSpline()
    {
        Host.Reset();
        CurvySpline spline = Spline("Road", new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20));
        CurvySplineRoadMaker maker = Maker<CurvySplineRoadMaker>(spline);
        maker.roadWidth = 4;
        maker.textureUnitSize = new Vector2(4, 5);
        maker.UpdateMesh();

        Mesh mesh = spline.GetComponent<MeshFilter>().sharedMesh;
        // Points go left then right with half the width each side, so index 2 is the left edge at
        // z 10 and index 5 is the right edge at z 20.
        Assert.Equal(new Vector3(-2, 0, 10), mesh.vertices[2]);
        Assert.Equal(new Vector3(2, 0, 20), mesh.vertices[5]);
        // 4 / 4 gives u 1 at the right edge; 20 / 5 gives v 4.
        Assert.Equal(new Vector2(1, 4), mesh.uv[5]);
        Assert.Equal(4, FaceNormals(mesh).Length);
        Assert.All(FaceNormals(mesh), n => Assert.Equal(Vector3.up, n));
    }

    [Fact]
    public void J34_PivotBottomOffsetPutsTheMeshBottomOnTheGround()
    {
        Host.Reset();
        GameObject stone = new GameObject("Stone");
        stone.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(0, -1, 0), new Vector3(1, 2, 0), new Vector3(0, 0, 1) } };
        stone.transform.position = new Vector3(3, 5, 0);
        PivotBottomOffset pivot = stone.AddComponent<PivotBottomOffset>();
        pivot.CaculateOffset();
        pivot.SetGroudPosition();
        // The lowest vertex is at y -1, so a pivot at y 1 sets the bottom at y 0; x and z are left
        // unchanged.
        Assert.Equal(new Vector3(3, 1, 0), stone.transform.position);
        Assert.NotNull(stone.GetComponent<TransformAdjust>());
    }

    [Fact]
    public void J34_SelectorCullsByLocalRotation()
    {
        Host.Reset();
        GameObject root = new GameObject("Root");
        root.transform.eulerAngles = new Vector3(0, 90, 0);
        Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
        a.SetParent(root.transform, false);
        b.SetParent(root.transform, false);
        b.localEulerAngles = new Vector3(0, 60, 0);
        GameObjectSelector selector = root.AddComponent<GameObjectSelector>();
        selector.Reset();
        SelectorTransformCondition condition = root.AddComponent<SelectorTransformCondition>();
        condition.Reset();
        // This keeps root (local Y 90) and B (local 60) and drops A (local 0). With world angles,
        // A would read 90 and stay in.
        condition.targetValue = 45;
        condition.flag = 1;

        selector.SearchType();
        condition.CullTranformLocalRotationY();
        Assert.Equal(new Component[] { root.transform, b }, selector.results);
    }

    [Fact]
    public void J34_SaveMeshWritesTheMeshAsAnObjFile()
    {
        Host.Reset();
        GameObject sign = new GameObject("Sign");
        sign.transform.position = new Vector3(0, 1, 0);
        sign.AddComponent<MeshFilter>().sharedMesh = new Mesh
        {
            vertices = new[] { new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1) },
            normals = new[] { Vector3.up, Vector3.up, Vector3.up },
            uv = new[] { Vector2.zero, Vector2.one, Vector2.zero },
            triangles = new[] { 0, 1, 2 },
        };
        sign.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null) { name = "Paint" } };
        sign.AddComponent<SaveMesh>().SaveMeshToFile();

        string[] lines = System.IO.File.ReadAllLines("Sign.obj");
        // The file is deleted before the asserts, so a failed check does not leave it in the
        // working directory.
        System.IO.File.Delete("Sign.obj");
        Assert.Equal("g Sign", lines[1]);
        // The vertex (1,0,0) plus the position (0,1,0) gives (1,1,0), and its x is negated in the
        // file.
        Assert.Equal("v -1 1 0", lines[2]);
        Assert.Contains("usemtl Paint", lines);
        // Indices are 1-based, and the first two are swapped, 0,1,2 becoming 2,1,3, which reverses
        // the winding to match the flipped x.
        Assert.Equal("f 2/2/2 1/1/1 3/3/3", lines[lines.Length - 1]);
    }

    static Collider Box(string name, int layer, Vector3 position, Vector3 size)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    [Fact]
    public void J34_SetGroundPositionPutsTheCrateOnTheTopOfTheGroundBoxBelowIt()
    {
        Host.Reset();
        Box("Ground", 8, new Vector3(0, 1, 0), new Vector3(4, 2, 4));
        Box("Roof", 9, new Vector3(0, 3.1f, 0), new Vector3(4, 0.2f, 4));
        GameObject crate = new GameObject("Crate");
        crate.transform.position = new Vector3(1, 2.5f, 1);
        // The type is found by name in the assembly that holds Main and driven through reflection
        // and SendMessage, so the test never names it in code.
        System.Type setGround = typeof(Main).Assembly.GetType("SetGroundPosition");
        Component command = crate.AddComponent(setGround);
        // Only layer 8 is in the mask; the roof on layer 9 is outside it, and it is above the
        // crate anyway.
        setGround.GetField("groundLayer").SetValue(command, (LayerMask)(1 << 8));
        crate.SendMessage("SetTOGround");
        // The ground box's top is at 2 (centre 1 plus half of 2); the crate ends 0.05 above it.
        Assert.Equal(new Vector3(1, 2.05f, 1), crate.transform.position);
        Assert.True(crate.activeSelf);
    }

    [Fact]
    public void J34_SegmentManagerSplitsALongSegmentAlongItAndLeavesItWithNoMaxDistance()
    {
        Host.Reset();
        CurvySpline spline = Spline("Road", new Vector3(0, 0, 0), new Vector3(10, 0, 0));
        CurvySplineSegmentManager manager = spline.gameObject.AddComponent<CurvySplineSegmentManager>();
        manager.Reset();
        manager.maxDistance = 4;
        manager.IncreaseSegmentCount();
        // The gaps are 4, 3 and 3, none longer than the maximum of 4.
        Assert.Equal(new[] { 0f, 4, 7, 10 }, spline.ControlPoints.Select(cp => cp.Position.x));

        manager.maxDistance = 0;
        manager.IncreaseSegmentCount();
        // With a maximum of 0, the call adds no points.
        Assert.Equal(4, spline.ControlPointCount);
    }

    [Fact]
    public void J34_AnAutoRefreshedFenceDestroysTheMeshItReplaces()
    {
        Host.Reset();
        CurvySpline spline = Spline("Fence", new Vector3(0, 0, 0), new Vector3(5, 0, 0));
        CurvySplineFenceMaker maker = Maker<CurvySplineFenceMaker>(spline);
        maker.autoRefresh = true;
        Host.Frame();
        Mesh first = spline.GetComponent<MeshFilter>().sharedMesh;
        Host.Frame();
        // The first mesh converts to false, so it was destroyed when the second refresh replaced
        // it.
        Assert.False(first);
        Assert.True(spline.GetComponent<MeshFilter>().sharedMesh);
    }

    [Fact]
    public void J34_SaveMeshWritesPointsWithADotWhateverTheCulture()
    {
        Host.Reset();
        GameObject sign = new GameObject("Sign");
        sign.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(1.5f, 0, 0) } };
        sign.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null) };
        System.Globalization.CultureInfo before = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        // The culture is restored in finally, so later tests keep the original one even if the
        // save throws.
        System.Globalization.CultureInfo.CurrentCulture = comma;
        try
        {
            sign.AddComponent<SaveMesh>().SaveMeshToFile();
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = before;
        }
        string[] lines = System.IO.File.ReadAllLines("Sign.obj");
        System.IO.File.Delete("Sign.obj");
        // The object is at the origin, so only the negated x shows: -1.5, written with a dot.
        Assert.Equal("v -1.5 0 0", lines[2]);
    }
}
