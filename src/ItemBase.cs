using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of everything SectionLogic spawns on the track (props, obstacles, monsters, bullets).
/// SectionLogic calls Init after spawning and UpdateSectionState every frame; the item waits until
/// the player is within PropStartDis, then calls StartAni once and UpdateState from then on.
/// </summary>
public class ItemBase : BaseBase
{
	//道具类型，传给碰撞体
	public PropType type;

	//碰撞体节点路径（相对根节点）
	public string ColliderNode = "Collider";

	//是否被 ClearAroundProps 清除
	public bool ClearOut = true;

	[HideInInspector]
	public AniBase aniBase;

	//玩家进入 PropStartDis 后为 true，之后每帧调用 UpdateState
	[HideInInspector]
	public bool BeginMoveFlag;

	/// <summary>
	/// 初始化：动画组件和 ColliderNode 下的碰撞体
	/// </summary>
	public virtual void Init()
	{
		BeginMoveFlag = false;
		aniBase = GetComponent<AniBase>();
		if (aniBase != null)
		{
			aniBase.Init();
		}
		List<Transform> list = new List<Transform>();
		AddTransform(ref list, ColliderNode);
		InitBaseCollider(list, type);
	}

	/// <summary>
	/// 开始动画（玩家第一次进入 PropStartDis 时）
	/// </summary>
	public virtual void StartAni()
	{
		if (aniBase != null)
		{
			aniBase.StartAni();
		}
	}

	/// <summary>
	/// 每帧由 SectionLogic 调用
	/// </summary>
	public virtual void UpdateSectionState(float deltaTime, Vector3 pos, int state, int section)
	{
		if (!BeginMoveFlag)
		{
			if (transform.position.z - pos.z >= PropStartDis)
			{
				return;
			}
			BeginMoveFlag = true;
			StartAni();
		}
		UpdateState(deltaTime, pos, state, section);
	}

	/// <summary>
	/// 开始后的每帧逻辑，由子类实现
	/// </summary>
	protected virtual void UpdateState(float deltaTime, Vector3 pos, int state, int section)
	{
	}

	public virtual void SetRobotBehaviour(Robot2Behaviour RBehaviour)
	{
		if (aniBase != null)
		{
			aniBase.SetRobotBehaviour(RBehaviour);
		}
	}

	/// <summary>
	/// 路面生成后调用：道具不读地面信息，无需记录
	/// </summary>
	public void SetGroundFlag()
	{
	}

	/// <summary>
	/// 把根节点下 path 处的节点加入 list（找不到则不加）
	/// </summary>
	protected void AddTransform(ref List<Transform> list, string path)
	{
		Transform tf = transform.Find(path);
		if (tf != null)
		{
			list.Add(tf);
		}
	}

	/// <summary>
	/// 激活 list 中的节点，并初始化其下所有碰撞体
	/// </summary>
	protected void InitBaseCollider(List<Transform> list, PropType pType, int typeData = 0)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].gameObject.SetActive(true);
			BaseCollider[] colliders = list[i].GetComponentsInChildren<BaseCollider>();
			for (int j = 0; j < colliders.Length; j++)
			{
				colliders[j].Init(pType, typeData, BaseData, 0);
			}
		}
	}
}
