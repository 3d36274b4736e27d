/*
 * Runs a tree of mission steps laid out as GameObject children. Starting a parent starts its first
 * child, or every child when parallel. Completing a step can first complete its parent, then
 * starts a sibling chosen by jumpType. The object name shows the state, so nodeName keeps the
 * plain name, and the settings are saved and restored through the EasyPrefabExData string list.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MissionNode : EasyPrefabExData
{
	//是否为父节点
	[Header("是否为父节点")]
	public bool isParent=false;
	
	//是否为并行
	[Header("是否为并行")]
	public bool isParallel=false;
	
	//是否自动完成 
	[Header("是否自动完成")]
	public bool isAutoComplete=false;
	
	//完成时完成父节点
	[Header("完成时完成父节点")]
	public bool isCompleteParent=false;
	
	public  bool isActive=false;
	
	public string nodeName=string.Empty;

	public JumpType jumpType= JumpType.NEXT;

	public int JumpTo=0;

	public enum	JumpType
	{
		NEXT,
		BACK,
		JUMP

	}
	
	void Start ()
	{
	 	MissionInit();
	}

	public override void   GetExData()
	{
		//base.GetExData();和其子类方法前后作用不同，可以看脚本序列
		base.GetExData();
		RegisterValue(jumpType, "jumpType");
		RegisterValue(JumpTo, "JumpTo");
		RegisterValue(isParent, "isParent");
			RegisterValue (isParallel, "isParallel");
		RegisterValue (isAutoComplete, "isAutoComplete");
		RegisterValue (isCompleteParent, "isCompleteParent");
		// Captures the current object name so MissionInit can restore it after a reload; a name that
		// only shows the running or done state keeps the plain nodeName.
		if(gameObject.name!=nodeName+"--Running..." && gameObject.name!=nodeName+"--Done")
		{
			nodeName=gameObject.name;
		}
		RegisterValue (nodeName, "nodeName");
	}

	public override void   SetExData(List<EasyPrefabsStringData> list)
	{
		//base.SetExData(list);和其子类方法前后作用不同，可以看脚本序列

		base.SetExData(list);
	

		// The enum is restored here by name because the base class only parses bool, float, int
		// and string, and JumpType's full type name matches none of them.
		for (int i=0;i<list.Count;i++)
		{
			if(list[i].Name=="jumpType")
			{
				if(list[i].value==JumpType.BACK.ToString())
				{
					jumpType=JumpType.BACK;
				}
				
				if(list[i].value==JumpType.JUMP.ToString())
				{
					jumpType=JumpType.JUMP;
				}
				
				if(list[i].value==JumpType.NEXT.ToString())
				{
					jumpType=JumpType.NEXT;
				}
			}
		}
	
	}

	public virtual void MissionInit()
	{

		name=nodeName;
	}

	//游戏节点初始化完成后执行
	public virtual void MissionStart()
	{
		isActive=true;
		name=nodeName+"--Running...";
		if(isParent)
		{
			if(!isParallel)
			{
				if(transform.childCount>0)
				{
					Transform first=transform.GetChild(0);
					if(first.GetComponent<MissionNode>()!=null)
					{
						first.GetComponent<MissionNode>().MissionStart();
					}
				}
			}
			else
			{
				for(int i=0;i<transform.childCount;i++)
				{
					Transform first=transform.GetChild(i);
					if(first.GetComponent<MissionNode>()!=null)
					{
												first.GetComponent<MissionNode>().MissionStart();
					}
				}
			}
		}

		if(isAutoComplete)
		{
			// Completion runs after the children are started, so an auto-complete parent still
			// starts its children before jumping to its own next step.
			MissionComplete();
		}
		
	}

	//节点执行并完成
	public virtual void MissionComplete()
	{
		name=nodeName+"--Done";
		isActive=false;
		if(isCompleteParent && transform.parent!=null)
		{
			// The parent completes and makes its own jump before this node's jump below.
			if(transform.parent.GetComponent<MissionNode>()!=null)
			{
				transform.parent.GetComponent<MissionNode>().MissionComplete();
			}
		}
		
		MissionJump();
	}

	public void MissionJump()
	{
		if(transform.parent==null)
		{
			return;
		}

		//下一步
		if(jumpType==JumpType.NEXT)
		{
			if(transform.parent.childCount>transform.GetSiblingIndex()+1)
			{

				Transform next=transform.parent.GetChild(transform.GetSiblingIndex()+1);
				if(next.GetComponent<MissionNode>()!=null)
				{
					next.GetComponent<MissionNode>().MissionStart();
				}
			}

		}


		//上一步
		if(jumpType==JumpType.BACK)
		{
			if(transform.GetSiblingIndex()>0)
			{
				Transform back=transform.parent.GetChild(transform.GetSiblingIndex()-1);
				if(back.GetComponent<MissionNode>()!=null)
				{
					back.GetComponent<MissionNode>().MissionStart();
				}
			}
		}



		//跳转
		if(jumpType==JumpType.JUMP)
		{
			// JumpTo is a sibling index under the same parent: JumpTo 0 restarts the first step,
			// and an index at or past childCount starts nothing.
			if(transform.parent.childCount>JumpTo)
			{
				
				Transform jump=transform.parent.GetChild(JumpTo);
				if(jump.GetComponent<MissionNode>()!=null)
				{
					jump.GetComponent<MissionNode>().MissionStart();
				}
			}
			
		}


	}


	


}
