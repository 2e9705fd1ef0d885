/*
 * Init shows the Collider_Section child under the prop root's first child. When a layer-12 object
 * enters a DoubleSidedWall01 prop, it may prepare the section named by BaseData and then hides
 * that child, so the trigger fires once.
 */
using UnityEngine;

public class ActionSection_BaseCollider : BaseCollider {
	
	
	public override void Init(PropType _pType, int _data = 0, string _baseData = "0",  int _propSection = 0)
	{
		base.Init (_pType, _data, _baseData,_propSection);
		SetCollider (true);

	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			switch (type) 
			{
			case PropType.DoubleSidedWall01:
				// BaseData must hold an integer string here, or int.Parse throws.
				if(SceneSectionManager.Instance.RandomPropFlag)
					SceneSectionManager.Instance.Prepare_Section(int.Parse(BaseData));
				SetCollider (false);
				break;
				
			default:
				break;
			}
		}
	}
	
	protected override void SetCollider (bool flag)
	{
		if(goTf_PParent.GetChild(0).Find("Collider_Section") != null)
		{
			goTf_PParent.GetChild(0).Find("Collider_Section").gameObject.SetActive(flag);
		}
	}
}
