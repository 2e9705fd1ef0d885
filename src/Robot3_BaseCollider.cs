/*
 * Collider whose GameObject is shown or hidden along with its collider state. When something on
 * layer 12 enters it, it sets the ItemBase six parents up to the Die robot behaviour.
 */
using UnityEngine;

public class Robot3_BaseCollider : BaseCollider
{
	public Robot3_BaseCollider()
	{
	}

	
	public override void SetColliderState(bool flag)
	{
		base.SetColliderState(flag);
		this.gameObject.SetActive(flag);
	}

	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 12)
		{
			GameObject gameObject = this.transform.parent.parent.parent.parent.parent.parent.gameObject;
			ItemBase component = gameObject.GetComponent<ItemBase>();
			component.SetRobotBehaviour(Robot2Behaviour.Die);
		}
	}
}
