/*
 * Builds a tube mesh with a rectangular cross-section along a Curvy spline. CreateRectangleMesh
 * places six vertices per control point and stitches neighbouring sections into quads,
 * UpdateMeshUv lays U along the path and V around the outline, and UpdateMesh drives both. When
 * hollowShapePercent is non-zero, a second, smaller tube with swapped facing is built and appended
 * by CombineMesh. The outer vertices then come first and the inner ones fill the second half of
 * the vertex array. End caps are added as extra triangles over the first and last sections and
 * rely on that layout, after which the mesh goes to SetMesh and the base UpdateMesh.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using ExtensityMethodLibrary;
using FluffyUnderware.Curvy;

public class CurvySplineRectangleMaker : CurvySplineMeshMaker {

	/// <summary>
	/// Chooses where the two extra points of each six-vertex section sit: Horizontal puts them in
	/// the middle of the top and bottom edges, Vertical in the middle of the right and left edges.
	/// The cap tables and UV tables follow the same choice.
	/// </summary>
	public enum MirrorDirection {
		Horizontal,
		Vertical
	}
	
	public bool capFlag = false;
	public MirrorDirection mirrorDirection = MirrorDirection.Horizontal;
	/// <summary>
	/// Full width (x) and height (y) of the outer rectangle; each section offsets half of each from
	/// its control point.
	/// </summary>
	public Vector2 rectangeSize = Vector2.one;
	/// <summary>
	/// Inner rectangle size as a fraction of rectangeSize per axis; (0,0) means no hollow, while
	/// (0.5,0.5) on a 2x1 rectangle cuts a 1x0.5 hole.
	/// </summary>
	public Vector2 hollowShapePercent = Vector2.zero;
	/// <summary>
	/// Selects how UpdateMeshUv picks the base U of each vertex from the previous section.
	/// </summary>
	public SectionVerticeUvMode uvMode = SectionVerticeUvMode.ControlPointPosition;
	
	[ContextMenu("UpdateMesh")]
	public override void UpdateMesh() {
		
		CurvySplineCheck();

		if(targetMeshFilter == null || targetCurvySpline == null) {
			return;
		}
		targetCurvySpline.Refresh();
		//spline point count
		if(targetCurvySpline.ControlPointCount < 2) {
			Debug.LogError("Point Count Limit Large Than 1");
			return;
		}

		//if the hollow width and height percent are 0, no hollow part is created

		bool createHollow = hollowShapePercent.magnitude > float.Epsilon;
		
		//each section vertices count is 6
		int eachSectionVertiesCount = 6;
		Mesh solidMesh = null;
		Mesh hollowMesh = null;
		// The outer tube uses percent (1,1), that is the full rectangeSize, and the component's
		// own facing.
		solidMesh = CreateRectangleMesh(eachSectionVertiesCount, Vector2.one, this.normalDirection);
		if(createHollow) {
			// The inner tube is seen from inside, so Front and Back are swapped; any other value,
			// including Both, becomes Both.
			NormalDirection m_normalDirection = NormalDirection.Both;
			if(this.normalDirection == NormalDirection.Front) {
				m_normalDirection = NormalDirection.Back;
			} else if(this.normalDirection == NormalDirection.Back) {
				m_normalDirection = NormalDirection.Front;
			}
			hollowMesh = CreateRectangleMesh(eachSectionVertiesCount, hollowShapePercent, m_normalDirection);
		}
		if(hollowMesh != null) {
			Mesh solidPart = solidMesh;
			// CombineMesh returns a new Mesh, so both inputs are destroyed straight after; the
			// combined vertex array holds the outer vertices followed by the same number of inner
			// vertices.
			solidMesh = CombineMesh(solidMesh,hollowMesh);
			DestroyImmediate(solidPart);
			DestroyImmediate(hollowMesh);
		}
		if(capFlag) {
			List<int> triangles = new List<int>();
			// Starts from the tube triangles so the caps are appended rather than replacing them.
			triangles.AddRange(solidMesh.triangles);
			
			
			if(!createHollow) {
				
				List<int> solidCapPannel = new List<int>();
				if(mirrorDirection == MirrorDirection.Horizontal) {
					// Fan of four triangles covering the six outline points of one section with no
					// hole; both mirror modes use this same table.
					int[] solidCapPannelArray = new int[] {
						//triangle 1
						 0+0
						,1+0
						,5+0
					//triangle 2
						,1+0
						,4+0
						,5+0
					//triangle 3
						,1+0
						,3+0
						,4+0
						
					//triangle 4
						,1+0
						,2+0
						,3+0
					};
					solidCapPannel.AddRange(solidCapPannelArray);
				} else {
					int[] solidCapPannelArray = new int[] {
						//triangle 1
						 0+0
						,1+0
						,5+0
					//triangle 2
						,1+0
						,4+0
						,5+0
					//triangle 3
						,1+0
						,3+0
						,4+0
						
					//triangle 4
						,1+0
						,2+0
						,3+0
					};
					solidCapPannel.AddRange(solidCapPannelArray);
				}

				// Copy of the table with the second and third index of each triangle swapped,
				// which flips winding, e.g. (0,1,5) becomes (0,5,1).
				int[] solidCapPannel1 = new int[solidCapPannel.Count];
				for(int i = 0; i < solidCapPannel1.Length; i++) {
					if(i%3 == 0) {
						solidCapPannel1[i] = solidCapPannel[i];
					} else if(i%3 == 1) {
						solidCapPannel1[i] = solidCapPannel[i+1];
					} else if(i%3 == 2) {
						solidCapPannel1[i] = solidCapPannel[i-1];
					}
				}
				// Index of the first vertex of the last section; e.g. 4 sections give 24 vertices
				// and an offset of 18.
				int pointCount = solidMesh.vertices.Length-eachSectionVertiesCount;
				// The start cap takes the table's winding and the end cap the swapped one, since
				// the two caps look in opposite directions along the path; the Back block uses the
				// reverse pairing.
				if ((normalDirection&NormalDirection.Front)!=0)
				{
					triangles.AddRange(solidCapPannel);
					for(int i = 0; i < solidCapPannel1.Length; i++) {
						triangles.Add(pointCount + solidCapPannel1[i]);
					}
				}
				if ((normalDirection&NormalDirection.Back)!=0)
				{	
					triangles.AddRange(solidCapPannel1);
					for(int i = 0; i < solidCapPannel.Count; i++) {
						triangles.Add(pointCount + solidCapPannel[i]);
					}
				}
			} else {
				// Outer and inner tubes have equal vertex counts, so count is the offset from
				// outer vertex k to inner vertex k of the same section.
				int count = solidMesh.vertices.Length/2;
				List<int> capPannel = new List<int>();
				if(mirrorDirection == MirrorDirection.Horizontal) {
					// Twelve triangles forming a ring between the outer outline (k) and the inner
					// outline (k+count), two for each of the six outline edges.
					int[] triangleArray = new int[] {
							//horizontal direction face
							//triangle 01
								 0+0
								,1+0
								,count+0
							//triangle 02
								,1+0
								,1+count
								,count+0
							//triangle 03
								,1+0
								,2+count
								,1+count
							//triangle 04
								,2+0
								,2+count
								,1+0
							//triangle 05
								,2+0
								,3+count
								,2+count
							//triangle 06
								,3+0
								,3+count
								,2+0
							//triangle 07
								,3+0
								,4+0
								,3+count
							//triangle 08
								,4+0
								,4+count
								,3+count
							//triangle 09
								,4+0
								,5+count
								,4+count
							//triangle 10
								,5+0
								,5+count
								,4+0
							//triangle 11
								,5+0
								,0+0
								,5+count
							//triangle 12
								,0+0
								,0+count
								,5+count
					};
					capPannel.AddRange(triangleArray);
				} else if(mirrorDirection == MirrorDirection.Vertical) {
					
					// The same ring for the Vertical vertex layout, listed starting from the edge
					// between points 4 and 5.
					int[] triangleArray = new int[] {
							//vertical direction face
							//triangle 01
								 4+0
								,5+0
								,4+count
							//triangle 02
								,5+count
								,4+count
								,5+0
							//triangle 03
								,0+count
								,4+count
								,5+0
							//triangle 04
								,5+0
								,0+0
								,0+count
							//triangle 05
								,0+0
								,1+count
								,0+count
							//triangle 06
								,0+0
								,1+0
								,1+count
							//triangle 07
								,1+0
								,2+0
								,1+count
							//triangle 08
								,2+0
								,2+count
								,1+count
							//triangle 09
								,2+0
								,3+count
								,2+count
							//triangle 10
								,2+0
								,3+0
								,3+count
							//triangle 11
								,3+0
								,4+0
								,3+count
							//triangle 12
								,4+0
								,4+count
								,3+count
					};
					capPannel.AddRange(triangleArray);
				}
				// Winding-flipped copy of the ring, built the same way as for the solid cap.
				int[] capPannel1 = new int[capPannel.Count];
				for(int i = 0; i < capPannel1.Length; i++) {
					if(i%3 == 0) {
						capPannel1[i] = capPannel[i];
					} else if(i%3 == 1) {
						capPannel1[i] = capPannel[i+1];
					} else if(i%3 == 2) {
						capPannel1[i] = capPannel[i-1];
					}
				}
				// First vertex of the last outer section; because ring indices already include
				// count, adding it also reaches the last inner section. E.g. 4 sections per tube:
				// 48 vertices, count 24, offset 18, and inner index 0+24+18 = 42.
				int pointCount = (solidMesh.vertices.Length)/2-eachSectionVertiesCount;
				if ((normalDirection&NormalDirection.Front)!=0)
				{
					triangles.AddRange(capPannel);
					for(int i = 0; i < capPannel1.Length; i++) {
						triangles.Add(pointCount + capPannel1[i]);
					}
				}
				if ((normalDirection&NormalDirection.Back)!=0)
				{	
					triangles.AddRange(capPannel1);
					for(int i = 0; i < capPannel.Count; i++) {
						triangles.Add(pointCount + capPannel[i]);
					}
				}
			}
			// Caps reuse the tube's existing vertices, so only the index array changes.
			solidMesh.triangles = triangles.ToArray();
		}
		
		solidMesh.RecalculateBounds();

		// Replaces the constant up normals set by CreateRectangleMesh with normals derived from
		// the triangles, caps included.
		solidMesh.RecalculateNormals();
		
		SetMesh(solidMesh);
		
		base.UpdateMesh();
	}

	//create a rectangilarMesh
	//percentValue 		percent of rectangle size
	//targetNormalDiretion 	
	//1.only show the direction where face the camera 
	//2.show the another side that face against camera 
	//3.show both sides
	Mesh CreateRectangleMesh(int eachSectionVertiesCount ,Vector2 percentValue, NormalDirection targetNormalDiretion) {
		// Builds one open-ended tube of (controlPointCount, plus 1 when closed) sections of
		// eachSectionVertiesCount vertices. A closed spline repeats control point 0 as the final
		// section so the tube meets its start.
		int controlPointCount = targetCurvySpline.ControlPointCount;
		int isCloseClip = targetCurvySpline.Closed?1:0;
		Mesh meshRes = new Mesh();
		//create vertice
		Vector3[] vertices = new Vector3[(targetCurvySpline.ControlPointCount + isCloseClip) * eachSectionVertiesCount];
		//create tangents
		Vector4[] tangents = new Vector4[vertices.Length];
		// Every vertex gets this tangent and an up normal; UpdateMesh later recalculates the
		// normals.
		Vector4 tangent = new Vector4(1f,0f,0f,1f);
		//create normals
		Vector3[] normals = new Vector3[vertices.Length];
		Vector3 normal = new Vector3(0,1f,0);

		List<int> triangleList = new List<int>();
		//each eachSectionVerties count
		for (int i = 0; i < vertices.Length; i++)
		{
			// Positions are written a whole section at a time, so the outer loop acts only on the
			// first index of each section.
			if(i % eachSectionVertiesCount == 0) {
				int sectionCount = i/eachSectionVertiesCount;
				// The modulo wraps the extra closing section back to control point 0.
				Transform currentTransform = targetCurvySpline.ControlPoints[sectionCount%controlPointCount].transform;
				//calculate current control point local position
				Vector3 currentPosition = GetPosition(targetCurvySpline, currentTransform);
				//current rotate direction vector
				Vector3 curRotationRight = currentTransform.right;
				Vector3 curRotationUp = currentTransform.up;
				//rectange shape offset
				float rectangleWidthOffset = rectangeSize.x*0.5f*percentValue.x;
				float rectangleHeightOffset = rectangeSize.y*0.5f*percentValue.y;

				//get current direction
				Transform preTransform = null, nextTransform = null;
				Vector3 currentDirection = Vector3.zero;
				Vector3 nextDirection = Vector3.zero;
				// The incoming direction exists except at the first point of an open spline, and
				// the outgoing one below except at its last point. A missing direction stays zero
				// and its transform stays null.
				if(sectionCount != 0 || targetCurvySpline.Closed) {
					preTransform = targetCurvySpline.ControlPoints[(sectionCount - 1 + controlPointCount)%controlPointCount].transform;
					currentDirection = GetPosition(targetCurvySpline, currentTransform) - GetPosition(targetCurvySpline, preTransform);
					currentDirection.Normalize();
				}
				if(sectionCount != controlPointCount - 1 || targetCurvySpline.Closed) {
					nextTransform = targetCurvySpline.ControlPoints[(sectionCount + 1)%controlPointCount].transform;
					nextDirection = GetPosition(targetCurvySpline, nextTransform) - GetPosition(targetCurvySpline, currentTransform);
					nextDirection.Normalize();
				}
				Vector3 vNormal = Vector3.zero;
				if(nextTransform != null && preTransform != null) {
					vNormal = GetPosition(targetCurvySpline, nextTransform) - GetPosition(targetCurvySpline, preTransform);
				}

				// In CaculateDirection mode the right axis comes from the path on the xz plane
				// instead of the control point's rotation; the up axis always stays the
				// transform's up.
				if(pointDirectionType == PointDirectionType.CaculateDirection) {
					Vector3 xzPlaneDirection1 = new Vector3(currentDirection.x, 0, currentDirection.z);
					xzPlaneDirection1.Normalize();

					Vector3 xzPlaneDirection2 = new Vector3(nextDirection.x, 0, nextDirection.z);//nextPointDirection
					xzPlaneDirection2.Normalize();

					Vector3 xyPlaneDirection1 = new Vector3(currentDirection.x, currentDirection.y, 0);
					Vector3 xyPlaneDirection2 = new Vector3(nextDirection.x, nextDirection.y, 0);//nextPointDirection
					
					if(preTransform != null && nextTransform != null) {
						//calculate rectangle up and right axis
						//current right angle direction
						float upToDownAngle = (180f - Vector3.Angle(xzPlaneDirection1, xzPlaneDirection2))/2;
						// Divides the half width by sin of that angle so the walls keep their
						// width through the bend; e.g. at 45 degrees, 0.5 becomes about 0.707.
						rectangleWidthOffset = Mathf.Abs(rectangleWidthOffset/Mathf.Sin(upToDownAngle*Mathf.Deg2Rad));
						int directionSymbol = 1;
						// Over 90 degrees means the outgoing direction bends away from the
						// Cross(up, incoming) side, so the rotation and the resulting axis are
						// mirrored.
						float angleOffset = Vector3.Angle(xzPlaneDirection2, Vector3.Cross(worldUpDirection, xzPlaneDirection1));
						if(angleOffset > 90) {
							directionSymbol *= -1;
						}
						// Rotating the outgoing direction about up by that angle gives the axis
						// along the corner's bisector; on a straight run this is the usual right
						// axis.
						curRotationRight = Quaternion.AngleAxis(directionSymbol*upToDownAngle, worldUpDirection)*xzPlaneDirection2*directionSymbol;
					} else if(preTransform != null) {
						// The ends of an open spline use the single direction available; if it is
						// vertical, its xz projection is zero and worldRightDirection is used
						// instead.
						if(xzPlaneDirection1.magnitude > float.Epsilon) {
							curRotationRight = Vector3.Cross(worldUpDirection,xzPlaneDirection1);
						} else {
							curRotationRight = worldRightDirection;
						}
					} else if(nextTransform != null) {
						if(xzPlaneDirection2.magnitude > float.Epsilon) {
							curRotationRight = Vector3.Cross(worldUpDirection,xzPlaneDirection2);
						} else {
							curRotationRight = worldRightDirection;
						}
					}
				}
				//calculate vertic axis
				for (int k = 0; k < eachSectionVertiesCount; k++)
				{
					// Horizontal order: top-left, top-middle, top-right, bottom-right,
					// bottom-middle, bottom-left, going around the outline.
					if(mirrorDirection == MirrorDirection.Horizontal) {
						if(k == 0) {
							vertices[i + k] = currentPosition - curRotationRight*rectangleWidthOffset + curRotationUp*rectangleHeightOffset;	
						} else if(k == 1) {
							vertices[i + k] = currentPosition + curRotationUp*rectangleHeightOffset;	
						} else if(k == 2) {
							vertices[i + k] = currentPosition + curRotationRight*rectangleWidthOffset + curRotationUp*rectangleHeightOffset;	
						} else if(k == 3) {
							vertices[i + k] = currentPosition + curRotationRight*rectangleWidthOffset - curRotationUp*rectangleHeightOffset;	
						} else if(k == 4) {
							vertices[i + k] = currentPosition - curRotationUp*rectangleHeightOffset;	
						} else if(k == 5) {
							vertices[i + k] = currentPosition - curRotationRight*rectangleWidthOffset - curRotationUp*rectangleHeightOffset;	
						}
					} else {
						// Vertical order: top-left, top-right, middle-right, bottom-right,
						// bottom-left, middle-left.
						if(k == 0) {
							vertices[i + k] = currentPosition - curRotationRight*rectangleWidthOffset + curRotationUp*rectangleHeightOffset;	
						} else if(k == 1) {
							vertices[i + k] = currentPosition + curRotationRight*rectangleWidthOffset + curRotationUp*rectangleHeightOffset;	
						} else if(k == 2) {
							vertices[i + k] = currentPosition + curRotationRight*rectangleWidthOffset;	
						} else if(k == 3) {
							vertices[i + k] = currentPosition + curRotationRight*rectangleWidthOffset - curRotationUp*rectangleHeightOffset;	
						} else if(k == 4) {
							vertices[i + k] = currentPosition - curRotationRight*rectangleWidthOffset - curRotationUp*rectangleHeightOffset;	
						} else if(k == 5) {
							vertices[i + k] = currentPosition - curRotationRight*rectangleWidthOffset;	
						}
					}
				}

			}	
		}
		
		for (int i = 0; i < vertices.Length; i++)
		{
			tangents[i] = tangent;
			normals[i] = normal;
		}

		//calculate triangles 
		//front direction face index
		if((targetNormalDiretion&NormalDirection.Front)!=0) 
		{
			// Six quads of two triangles for each pair of neighbouring sections; a closed spline
			// adds the pair joining the last real section to the repeated first one.
			int[] triangles = new int[(targetCurvySpline.ControlPointCount-1+isCloseClip)*eachSectionVertiesCount*2*3];
			for (int a = 0, n = targetCurvySpline.ControlPointCount-1+isCloseClip; a < n; a++)
			{
				int index = a;
				for (int k = 0; k < eachSectionVertiesCount; k++)
				{
					int vertoice1_index = 0;
					//checkk if is the last vertice
					if(k == eachSectionVertiesCount-1)
					{
						// For the last outline vertex, subtracting the section size wraps k+1 back
						// to 0; e.g. section 0 with k=5 gives triangles (5,11,6) and (5,6,0).
						vertoice1_index = eachSectionVertiesCount;
					}
					// Each (section, k) pair owns six consecutive slots.
					int index1 = index*eachSectionVertiesCount*3*2+k*3*2;
					triangles[index1] = index*eachSectionVertiesCount+k;
					triangles[index1 + 1] = (index+1)*eachSectionVertiesCount + k;
					triangles[index1 + 2] = (index+1)*eachSectionVertiesCount +k + 1 - vertoice1_index;

					//formal triangle
					triangles[index1 + 3] = index*eachSectionVertiesCount + k;
					triangles[index1 + 4] = (index+1)*eachSectionVertiesCount + k +1 - vertoice1_index;
					triangles[index1 + 5] = (index+0)*eachSectionVertiesCount + k + 1 - vertoice1_index;
				}
				
			}
			triangleList.AddRange(triangles);

		}

		//reverse direction face index
		if((targetNormalDiretion&NormalDirection.Back)!=0) 
		{
			int[] triangles = new int[(targetCurvySpline.ControlPointCount-1+isCloseClip)*eachSectionVertiesCount*2*3];
			for (int a = 0, n = targetCurvySpline.ControlPointCount-1+isCloseClip; a < n; a++)
			{
				int index = a;
				for (int k = 0; k < eachSectionVertiesCount; k++)
				{
					int vertoice1_index = 0;
					//checkk if is the last vertice
					if(k == eachSectionVertiesCount-1)
					{
						vertoice1_index = eachSectionVertiesCount;
					}
					int n1 = index*eachSectionVertiesCount*3*2+k*3*2;
					//transform triangles order for reverse direction
					//reverse direction triangle
					triangles[n1 + 0] = index*eachSectionVertiesCount+k;
					triangles[n1 + 1] = (index+1)*eachSectionVertiesCount + k +1 - vertoice1_index;
					triangles[n1 + 2] = (index+1)*eachSectionVertiesCount + k;
					//reverse direction triangle 
					triangles[n1 + 3] = index*eachSectionVertiesCount + k;
					triangles[n1 + 4] = (index+0)*eachSectionVertiesCount + k + 1 - vertoice1_index;
					triangles[n1 + 5] = (index+1)*eachSectionVertiesCount + k + 1 - vertoice1_index;

				}
				
			}
			triangleList.AddRange(triangles);
		}
		meshRes.vertices = vertices;
		meshRes.tangents = tangents;
		meshRes.normals = normals;
		
		meshRes.triangles = triangleList.ToArray();
		// UVs depend on the final vertex positions, so they are computed last.
		UpdateMeshUv(meshRes, eachSectionVertiesCount);
		
		return meshRes;
	}

	/// <summary>
	/// Computes UVs for a tube laid out in sections of eachSectionVertiesCount vertices: V is fixed
	/// per outline index and U grows with distance along the path. A null mesh is ignored.
	/// </summary>
	public void UpdateMeshUv(Mesh mesh, int eachSectionVertiesCount) {
		if(mesh == null) {
			return;
		}
		
		Vector3[] vertices = mesh.vertices;
		Vector2[] uvs = new Vector2[vertices.Length];


		float baseValue = 0.5f;

		List<float> offsetValueList = new List<float>();
		
		if(mirrorDirection == MirrorDirection.Horizontal) {
			// The table holds six entries, so the section size must not exceed six. V depends only
			// on outline position and rectangeSize, not on the hole percent, so inner and outer
			// tubes get the same V. E.g. size (2,1), textureUnitSize.y 1 and no offset give 0, -1,
			// 0, 1, 2, 1.
			offsetValueList.Add(baseValue - rectangeSize.y/2/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue - (rectangeSize.x/2+rectangeSize.y/2)/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue - rectangeSize.y/2/textureUnitSize.y + textureUVOffset.y);
			
			offsetValueList.Add(baseValue + rectangeSize.y/2/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue + (rectangeSize.x/2+rectangeSize.y/2)/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue + rectangeSize.y/2/textureUnitSize.y + textureUVOffset.y);
			
		} else {
			offsetValueList.Add(baseValue - rectangeSize.x/2/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue + rectangeSize.x/2/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue + (rectangeSize.x/2+rectangeSize.y/2)/textureUnitSize.y + textureUVOffset.y);
			
			offsetValueList.Add(baseValue + rectangeSize.x/2/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue - rectangeSize.x/2/textureUnitSize.y + textureUVOffset.y);
			offsetValueList.Add(baseValue - (rectangeSize.x/2+rectangeSize.y/2)/textureUnitSize.y + textureUVOffset.y);
		} 
		float tileOffset = 0;
		float firstOffsetValue = 0f;
		for (int i = 0; i < vertices.Length; i++)
		{
			if(i%eachSectionVertiesCount == 0) {
				//current section counter
				int sectionCount = (i)/eachSectionVertiesCount;
				//reset offset value
				firstOffsetValue = 0;
				for (int j = 0; j < eachSectionVertiesCount; j++)
				{
					uvs[i + j].y = offsetValueList[j];
					// The first section starts at textureUVOffset.x. Each later vertex adds its
					// distance to the same vertex one section back, divided by textureUnitSize.x,
					// to a base chosen by uvMode.
					if(i + j >= eachSectionVertiesCount) {
						float preValue = tileOffset;
						// VerticsPosition uses the vertex's own previous U. ControlPointPosition
						// uses the previous section's average U, so a whole section starts level.
						// VerticsAndControlPointPosition takes the midpoint of the two.
						if(uvMode == SectionVerticeUvMode.VerticsPosition) {
							preValue = uvs[i + j - eachSectionVertiesCount].x;
						} else if(uvMode == SectionVerticeUvMode.ControlPointPosition) {
							preValue = tileOffset;
						} else if(uvMode == SectionVerticeUvMode.VerticsAndControlPointPosition) {
							preValue = tileOffset + (uvs[i + j - eachSectionVertiesCount].x - tileOffset)/2;
						}
						uvs[i + j].x = preValue + (vertices[i + j] - vertices[i + j - eachSectionVertiesCount]).magnitude/textureUnitSize.x;
					} else {
						uvs[i + j].x = textureUVOffset.x;
					}
					firstOffsetValue += uvs[i + j].x;
				}
				// Average U of this section, used as the ControlPointPosition base for the next
				// one; e.g. six U values summing to 3 give 0.5.
				tileOffset = firstOffsetValue/eachSectionVertiesCount;
			}
		}
		mesh.uv = uvs;
	}

	//combine two mesh into one
	public Mesh CombineMesh(Mesh a ,Mesh b) {
		return CombineMesh(new List<Mesh> {a ,b});
	}

	//add mesh one by one 
	//and create a combined mesh
	public Mesh CombineMesh(List<Mesh> meshList) {
		//check mesh list if emepty
		if(meshList == null || meshList.Count == 0) {
			// A null or empty list yields null instead of an empty mesh.
			return null;
		}

		//create vertices list
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<Vector4> tangents = new List<Vector4>();
		List<Vector3> normals = new List<Vector3>();
		List<int> triangles = new List<int>();
		
		Mesh meshRes = new Mesh();

		int beginIndex = 0;
		for (int i = 0; i < meshList.Count; i++)
		{
			//check current index is vaild
			if(meshList[i] == null) {
				// Null entries are skipped and do not advance beginIndex.
				continue;
			}
			//add mesh attribute
			//add vertices
			vertices.AddRange(meshList[i].vertices);
			//add uvs
			uvs.AddRange(meshList[i].uv);
			//add tangents
			tangents.AddRange(meshList[i].tangents);
			//add normals
			normals.AddRange(meshList[i].normals);
			//add triangles
			for (int k = 0; k < meshList[i].triangles.Length; k++)
			{
				// Indices are shifted past the vertices already added; e.g. if the first mesh has
				// 60 vertices, index 0 of the second becomes 60.
				triangles.Add(meshList[i].triangles[k] + beginIndex);
			}
			beginIndex += meshList[i].vertexCount;

		}

		meshRes.vertices = vertices.ToArray();
		meshRes.uv = uvs.ToArray();
		meshRes.tangents = tangents.ToArray();
		meshRes.normals = normals.ToArray();
		meshRes.triangles = triangles.ToArray();
		
		return meshRes;
	}

}
