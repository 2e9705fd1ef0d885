/*
 * Disables the Collider_RState child when the player enters a wall 01 trigger while the random
 * prop flag is set; with the flag clear, the child stays active and can fire again.
 */
using UnityEngine;

public class ActionRState_BaseCollider : BaseCollider {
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
				SetCollider(false);
			}
			break;
		default:
			break;
		}
	}
	
	protected override void SetCollider (bool flag)
	{
		// As in the other action colliders, the toggle does nothing if the named child is missing.
		Transform _tfTemp = goTf_PParent.GetChild (0).Find ("Collider_RState");
		if (_tfTemp != null) {
			_tfTemp.gameObject.SetActive (flag);
		}
	}
}
