/*
 * Saves a hierarchy of EasyPrefabNode children into a flat list and rebuilds it from prefabs.
 * GetNowData walks the children into a tree, recursing only where CreatBySelf is false, then
 * flattens it depth-first with each entry's depth. LoadAsset clears the old children and replays
 * the list, using depth to find each entry's parent. Component settings travel with each entry
 * through EasyPrefabExData.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EasyPrefabNodeData
{
	public string name;
	
	public Vector3 position;
	
	public Vector3 angle;
	
	public Vector3 scale;

	public int depth;

	public GameObject prefab;

	public List<EasyPrefabsStringData> exData;

	public bool isFirsrOfChild;
	
}






public class EasyPrefabNodeDataTree
{
	public string name;

	public Vector3 position;
	
	public Vector3 angle;
	
	public Vector3 scale;
	
	public GameObject prefab;

	public List<EasyPrefabsStringData> exData;

	public List<EasyPrefabNodeDataTree> list=new List<EasyPrefabNodeDataTree>();
}


public class EasyPrefabNode : MonoBehaviour 
{
	

	public List<EasyPrefabNodeData>  nodeList=new List<EasyPrefabNodeData>();

	public string assetName=string.Empty;

	public string tag1=string.Empty;
	public string tag2=string.Empty;
	public string tag3=string.Empty;

	public bool		CreatBySelf;



	public bool AutoCreat=false;

	void Start () 
	{
		if(AutoCreat)
			LoadAsset();
	}
	public  void LoadAsset()
	{
		CleanNodes();
		// parentsByDepth[d] is the parent for entries at depth d: index 0 is this object, and each created
		// object becomes the parent for depth d+1.
		List<Transform> parentsByDepth=new List<Transform>();

		parentsByDepth.Add(transform);

		int	depth=0;

		for (int i=0;i<nodeList.Count;i++)
		{


			if(nodeList[i].prefab==null)
			{
				Debug.LogError("Prafab :"+nodeList[i].name+" is null");
				// Its children have no parent to go under, so they are skipped with it.
				while(i+1<nodeList.Count && nodeList[i+1].depth>nodeList[i].depth)
					i++;
				continue;
			}

			depth=nodeList[i].depth;

			GameObject creat=null;


			if (creat==null)
			{
				if(assetTargetPivot==null)
				{
					assetTargetPivot=new GameObject(typeof(EasyPrefabNode).ToString()+"_LoadAssetPivot").transform;
				}
				// The shared pivot takes the stored local pose under the parent, so its world
				// position and rotation can be passed to Instantiate.
				assetTargetPivot.transform.parent=parentsByDepth[depth];
				assetTargetPivot.transform.localPosition=nodeList[i].position;
				assetTargetPivot.transform.localEulerAngles=nodeList[i].angle;
				assetTargetPivot.transform.localScale=nodeList[i].scale;

				creat=Instantiate(nodeList[i].prefab,assetTargetPivot.position,assetTargetPivot.rotation);
				creat.transform.parent=parentsByDepth[depth];
				// 因为是从pivot上得到继承，所以要设置子物体的Local Sacle！
				creat.transform.localScale=assetTargetPivot.localScale;

			}
			else
			{
				creat.transform.parent=parentsByDepth[depth];
				creat.transform.localPosition=nodeList[i].position;
				creat.transform.localEulerAngles=nodeList[i].angle;
				creat.transform.localScale=nodeList[i].scale;
			}




			EasyPrefabExData exdata= creat.GetComponent<EasyPrefabExData>();
			if(exdata!=null)
			{
				exdata.SetExData(nodeList[i].exData);
			}
			



			// For the list A(0), B(1), C(1), D(0), A sets parentsByDepth[1], so B and C go under A; D goes
			// under this object and then replaces parentsByDepth[1].
			if( parentsByDepth.Count<=depth+1)
			{
				parentsByDepth.Add(creat.transform);
			}
			else
			{
				parentsByDepth[depth+1]=creat.transform;
			}
			
		}

		if(assetTargetPivot!=null)
		{
			// Unparents the static pivot so it is no longer left under one of the built objects.
			assetTargetPivot.parent=null;
		}

	}


	/// <summary>
	/// Static, so one pivot object is created and shared by every EasyPrefabNode.
	/// </summary>
	public static Transform assetTargetPivot=null;

	public void GetNowData()
	{
	
		List<EasyPrefabNodeDataTree> list=new List<EasyPrefabNodeDataTree>();
		
		
		for (int i=0;i<transform.childCount;i++)
		{
			EasyPrefabNodeDataTree node=new EasyPrefabNodeDataTree();
			Transform child=transform.GetChild(i);
			if(child.GetComponent<EasyPrefabNode>()!=null)
			{
			
				node.name=child.GetComponent<EasyPrefabNode>().assetName;			
				node.position=child.localPosition;
				node.angle=child.localEulerAngles;
				node.scale=child.localScale;
		
				if(child.GetComponent<EasyPrefabExData>()!=null)
				{
					child.GetComponent<EasyPrefabExData>().GetExData();
					// The entry keeps a reference to the component's dataList, which GetExData has
					// just refilled.
					node.exData=child.GetComponent<EasyPrefabExData>().dataList;
				}


		
				// A child with CreatBySelf set is saved alone, and its own children are not read.
				if(!child.GetComponent<EasyPrefabNode>().CreatBySelf)
				{
					ReadFromTransfrom(child,node);
				}
				list.Add(node);
			}
			
			
		}
		
		nodeList=new List<EasyPrefabNodeData>();
		TreeDataToUseData(list,0);
	}
	

	void ReadFromTransfrom(Transform parentTransform,EasyPrefabNodeDataTree parentNode)
	{
		for(int i=0;i<parentTransform.childCount;i++)
		{
			EasyPrefabNodeDataTree node=new EasyPrefabNodeDataTree();
			Transform child=parentTransform.GetChild(i);
			if(child.GetComponent<EasyPrefabNode>()!=null)
			{
				
				node.name=child.GetComponent<EasyPrefabNode>().assetName;			
				node.position=child.localPosition;
				node.angle=child.localEulerAngles;
				node.scale=child.localScale;


				if(child.GetComponent<EasyPrefabExData>()!=null)
				{
					child.GetComponent<EasyPrefabExData>().GetExData();
					node.exData=child.GetComponent<EasyPrefabExData>().dataList;
				}
				

				if(!child.GetComponent<EasyPrefabNode>().CreatBySelf)
				{
					ReadFromTransfrom(child,node);
				}
				parentNode.list.Add(node);
				
			}
			
			
		}
	}
	
	

	/// <summary>
	/// Preorder flattening writes each entry, then its whole subtree at depth+1, which is the order
	/// LoadAsset expects.
	/// </summary>
	void TreeDataToUseData(List<EasyPrefabNodeDataTree> list,int depth)
	{
		for (int i=0;i<list.Count;i++)
		{

		
			EasyPrefabNodeData data=new EasyPrefabNodeData();
			data.name=list[i].name;
			data.position=list[i].position;
			data.angle=list[i].angle;
			data.scale=list[i].scale;
			data.prefab=list[i].prefab;
			data.depth=depth;
			data.exData=list[i].exData;

			if(i==0)
			{
				data.isFirsrOfChild=true;
			}

			nodeList.Add(data);
			TreeDataToUseData(list[i].list,depth+1);
		}
	}

	

		
		public void CleanNodes()
		{
			// Children are gathered first, then only those carrying EasyPrefabNode are destroyed,
			// and other children stay.
			Transform[] childs=new Transform[transform.childCount];
			for(int i=0;i<transform.childCount;i++)
			{
				
				childs[i]=transform.GetChild(i);
			}
			
			
			for(int i=0;i<childs.Length;i++)
			{
				Transform t=childs[i];
				if(t.GetComponent<EasyPrefabNode>()!=null)
				{
					Destroy(t.gameObject);
				}
				
			}

		
		}
	
	
	public void FreashAssetName()
	{
		assetName=gameObject.name;
	}

}
