/*
 * Builds a flat ribbon mesh along a Curvy spline. Each control point, plus a repeat of the first
 * on a closed spline, gives a left and a right vertex roadWidth apart, and neighbouring pairs are
 * joined by two triangles per enabled face direction. U runs across the road and V grows with
 * distance along it before the mesh goes to SetMesh and the base UpdateMesh.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using FluffyUnderware.Curvy;
using ExtensityMethodLibrary;

public class CurvySplineRoadMaker : CurvySplineMeshMaker {
	public float roadWidth = 12;
	public SectionVerticeUvMode uvMode = SectionVerticeUvMode.ControlPointPosition;
	
	//each control point gives a left and a right vertice, the road lies between them
	[ContextMenu("UpdateMesh")]
	public override void UpdateMesh() {
		CurvySplineCheck();

		if(targetMeshFilter == null || targetCurvySpline == null) {
			return;
		}
		targetCurvySpline.Refresh();
		if(targetCurvySpline.ControlPointCount < 2) {
			Debug.LogError("Point Count Limit Large Than 1");
			return;
		}
		int pointCount = targetCurvySpline.ControlPointCount;
		int pointRepeat = targetCurvySpline.Closed ? 1 : 0;
		Vector3[] vertices = new Vector3[(pointCount + pointRepeat) * 2];
		Vector2[] uv = new Vector2[vertices.Length];
		Vector4[] tangents = new Vector4[vertices.Length];
		Vector3[] normals = new Vector3[vertices.Length];
		float pointOffset = 0;
		for(int i = 0; i < pointCount + pointRepeat; i++) {
			Transform current = targetCurvySpline.ControlPoints[i % pointCount].transform;
			Vector3 position = GetPosition(targetCurvySpline, current);
			Vector3 right = current.right;
			if(pointDirectionType == PointDirectionType.CaculateDirection) {
				//direction from the previous point to the next one, on the xz plane
				Vector3 pre = i > 0 || targetCurvySpline.Closed ? GetPosition(targetCurvySpline, targetCurvySpline.ControlPoints[(i - 1 + pointCount) % pointCount].transform) : position;
				Vector3 next = i < pointCount - 1 || targetCurvySpline.Closed ? GetPosition(targetCurvySpline, targetCurvySpline.ControlPoints[(i + 1) % pointCount].transform) : position;
				Vector3 direction = next - pre;
				direction.y = 0;
				right = direction.magnitude > float.Epsilon ? Vector3.Cross(worldUpDirection, direction.normalized) : worldRightDirection;
			}
			vertices[i * 2] = position - right * roadWidth * 0.5f;
			vertices[i * 2 + 1] = position + right * roadWidth * 0.5f;
			// Running control-point distance in V units; the closing repeat measures back to the
			// last real point.
			if(i > 0) {
				pointOffset += (position - GetPosition(targetCurvySpline, targetCurvySpline.ControlPoints[i - 1].transform)).magnitude / textureUnitSize.y;
			}
			for(int k = 0; k < 2; k++) {
				int index = i * 2 + k;
				// The left edge is at index 2i and the right at 2i+1; e.g. roadWidth 12 with
				// textureUnitSize.x 12 gives U 0 and 1 before the offset.
				uv[index].x = 0.5f + (k == 0 ? -0.5f : 0.5f) * roadWidth / textureUnitSize.x + textureUVOffset.x;
				// Running length per edge: the previous V of the same edge plus that edge's own
				// segment length.
				float vertexOffset = i > 0 ? uv[index - 2].y + (vertices[index] - vertices[index - 2]).magnitude / textureUnitSize.y : textureUVOffset.y;
				if(uvMode == SectionVerticeUvMode.VerticsPosition) {
					uv[index].y = vertexOffset;
				} else if(uvMode == SectionVerticeUvMode.ControlPointPosition) {
					uv[index].y = pointOffset + textureUVOffset.y;
				} else {
					// Mixed mode averages the two measures, each carrying textureUVOffset.y once.
					uv[index].y = (vertexOffset + pointOffset + textureUVOffset.y) / 2;
				}
				tangents[index] = new Vector4(1, 0, 0, 1);
				normals[index] = Vector3.up;
			}
		}

		List<int> triangles = new List<int>();
		for(int i = 0; i < pointCount - 1 + pointRepeat; i++) {
			int a = i * 2;
			if((normalDirection & NormalDirection.Front) != 0) {
				// Quad between pairs i and i+1; the Back set repeats it with opposite winding, so
				// both are emitted when both flags are set.
				triangles.AddRange(new int[] { a, a + 2, a + 1, a + 1, a + 2, a + 3 });
			}
			if((normalDirection & NormalDirection.Back) != 0) {
				triangles.AddRange(new int[] { a, a + 1, a + 2, a + 1, a + 3, a + 2 });
			}
		}
		Mesh targetMesh = new Mesh();
		targetMesh.vertices = vertices;
		targetMesh.uv = uv;
		targetMesh.tangents = tangents;
		targetMesh.triangles = triangles.ToArray();
		targetMesh.normals = normals;
		SetMesh(targetMesh);
		base.UpdateMesh();
	}
}
