/*
 * For TriggerReborn or TriggerRebornAll, a layer-12 entry passes the root PositionBase's position
 * list or point list to the player's reborn list. Every type then recycles the prop.
 */
using UnityEngine;

public class PositionBaseCollider : BaseCollider 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			switch (type) 
			{
			case PropType.TriggerReborn:
				PositionBase pB = transform.parent.parent.parent.GetComponent<PositionBase>();
				SEHCharacterManager.Instance.pPlayer.AddRebornList(pB.GetPositionList());
				break;

			case PropType.TriggerRebornAll:
				PositionBase pB_ = transform.parent.parent.parent.GetComponent<PositionBase>();
				SEHCharacterManager.Instance.pPlayer.AddRebornList(pB_.GetPositionList_Point());
				break;

			default:
				break;
			}
			Recycle ();
		}
	}
}
