/*
 * Init drops the passed data, base data and section. SetColliderState toggles this object, and
 * SetColliderDamage replaces ObHitValue unless it is given zero. RecycleParent sets a robot owner
 * to Die, or otherwise recycles the prop root.
 */
using UnityEngine;

public class ObstacleBaseCollider : BaseCollider
{
	/// <summary> 障碍物的每个碰撞器的可接受撞击值。 </summary>
	public int ObHitValue = 1;
	
	public override void Init(PropType pType, int data = 0, string dataBase = "0", int _propSection = 0)
	{
		base.Init(pType, 0, "0", 0);
	}

	public override void SetColliderState(bool flag)
	{
		base.SetColliderState(flag);

		transform.gameObject.SetActive(flag);
	}

	public override void SetColliderDamage(int value)
	{
		base.SetColliderDamage(value);

		if(value != 0)
			ObHitValue = value;
	}
	
	void OnTriggerEnter(Collider other)
	{
	}
	
	public override void RecycleParent()
	{
		if(type == PropType.ObstacleRobot1)
		{
			// The owner of an ObstacleRobot1 is six parents up and that of an ObstacleRobot2 is
			// seven. Each owner must hold an ItemBase.
			GameObject eh = transform.parent.parent.parent.parent.parent.parent.gameObject;
			ItemBase eh_i = eh.GetComponent<ItemBase>();
			eh_i.SetRobotBehaviour(Robot2Behaviour.Die);
		}
		else if(type == PropType.ObstacleRobot2)
		{
			GameObject eh = transform.parent.parent.parent.parent.parent.parent.parent.gameObject;
			ItemBase eh_i = eh.GetComponent<ItemBase>();
			eh_i.SetRobotBehaviour(Robot2Behaviour.Die);
		}
		else
		{
			base.RecycleParent();
		}
	}
}
