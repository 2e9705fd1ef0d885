/*
 * When a layer 12 object enters, a TriggerRoad collider reports goTf_PParent's position and its
 * BaseData to SceneSectionManager; every type then recycles itself.
 */
using UnityEngine;

public class TriggerBaseCollider : BaseCollider
{
	public TriggerBaseCollider()
	{
	}

	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 12)
		{
			switch (this.type)
			{
			case PropType.TriggerRoad:
				SceneSectionManager.Instance.TriggerProp(this.goTf_PParent.position, this.BaseData.ToString());
				break;
			}
			this.Recycle();
		}
	}
}
