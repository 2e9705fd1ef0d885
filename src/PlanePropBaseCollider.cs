/*
 * A layer-12 entry adds a wingman for WingmanProp types, and every type then recycles the prop.
 */
using UnityEngine;

public class PlanePropBaseCollider : BaseCollider 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			switch (type) 
			{
			case PropType.WingmanProp:
				PlanePlayer.Instance.AddWingman();
				break;
				
				
			default:
				break;
			}
			Recycle();
		}
	}
	
	
}
