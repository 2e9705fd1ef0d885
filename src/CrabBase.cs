/*
 * Crab item that sets its own collider path before the base initialisation, passes its type and
 * its integer BaseData to AniBase, and initialises every BaseCollider under that path. State
 * updates pass timing, position, state and section on to AniBase.
 */
using UnityEngine;

public class CrabBase : ItemBase
{
	private Transform tfCollision;

	public CrabBase()
	{
	}

	
	public override void Init()
	{
		this.ColliderNode = "Collider/zzx_Crab/Bone001/Collider";
		base.Init();
		this.aniBase.InitType(this.type);
		// int.Parse throws when BaseData is not an integer string; the default "0" gives 0.
		this.aniBase.ResetBaseData(int.Parse(this.BaseData));
		this.InitCollider();
	}

	
	protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateState(deltaTime, pos, state, section);
		this.aniBase.UpdateBehaviour(deltaTime, pos, state, section);
	}

	public override void SetRobotBehaviour(Robot2Behaviour RBehaviour)
	{
		base.SetRobotBehaviour(RBehaviour);
		if (RBehaviour == Robot2Behaviour.Die)
		{
		}
	}

	private void InitCollider()
	{
		// The path is resolved under the first child, not the root; if nothing is found, no
		// collider is set up and SetAllFalseColliderState does nothing.
		this.tfCollision = base.transform.GetChild(0).Find(this.ColliderNode);
		if (this.tfCollision != null)
		{
			this.tfCollision.gameObject.SetActive(true);
			BaseCollider[] componentsInChildren = this.tfCollision.GetComponentsInChildren<BaseCollider>();
			if (componentsInChildren != null && componentsInChildren.Length > 0)
			{
				BaseCollider[] array = componentsInChildren;
				for (int i = 0; i < array.Length; i++)
				{
					BaseCollider baseCollider = array[i];
					// Each collider gets the crab's type and the raw BaseData string, with zero
					// for the other two arguments.
					baseCollider.Init(this.type, 0, this.BaseData, 0);
				}
			}
		}
	}

	/// <summary>
	/// Switches off the whole collider node, which takes every BaseCollider under it out of play
	/// together.
	/// </summary>
	protected void SetAllFalseColliderState(bool flag)
	{
		if (this.tfCollision != null)
		{
			this.tfCollision.gameObject.SetActive(false);
		}
	}
}
