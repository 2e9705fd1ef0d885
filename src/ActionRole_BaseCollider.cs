/*
 * Drives role changes from trigger hits. Wall 01 calls Prepare_Role when the random flag is set,
 * and wall 02 calls Real_Role. Both then deactivate the Collider_Role child, so each fires once.
 */
using UnityEngine;

public class ActionRole_BaseCollider : BaseCollider {
	public override void Init (PropType _pType, int _data = 0, string _baseData = "0", int _propSection = 0)
	{
		base.Init (_pType, _data, _baseData, _propSection);

		SetCollider (true);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.layer != 12) {	// Layer_Player = 12;
			return;
		}

		switch (type) {
		case PropType.DoubleSidedWall01:		// i_item_5
			if (SceneSectionManager.Instance.RandomPropFlag) {
				SceneSectionManager.Instance.Prepare_Role();		// 角色准备
			}
			SetCollider(false);

			break;
		case PropType.DoubleSidedWall02:			// i_item_6
			// Wall 02 has no flag check, so it calls Real_Role on every entry while its collider
			// is active.
			SceneSectionManager.Instance.Real_Role();
			SetCollider(false);
			break;
		default:
			break;
		}
	}
	
	protected override void SetCollider (bool flag)
	{
		Transform _tfTemp = goTf_PParent.GetChild (0).Find ("Collider_Role");
		if (_tfTemp != null) {
			_tfTemp.gameObject.SetActive (flag);
		}
	}
}
