/*
 * Third stage of a door: when the player enters, it plays the third-state clip and deactivates the
 * Collider3 child, so it reacts once after each Init.
 */
using UnityEngine;

/// <summary>
/// 需要动作
/// 您进入时空隧道2
/// 第三次命中后消失
/// Collider的层级必须高于Collider3,否则动作会反向
/// </summary>
public class Action3_BaseCollider : ActionBaseCollider {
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
		case PropType.DisappearPoint:
			ColliderAni.Play (ThirdState);
			SetCollider (false);
			break;
		case PropType.DisappearPoint5:
			ColliderAni.Play (ThirdState);
			SetCollider (false);
			break;
		default:
			break;
		}
	}

	protected override void SetCollider (bool flag)
	{
		// Overrides the base toggle so that it acts only on the Collider3 child of the first child
		// of goTf_PParent; if that child is absent, the call does nothing.
		Transform _tfTemp = goTf_PParent.GetChild (0).Find ("Collider3");
		if (_tfTemp != null) {
			_tfTemp.gameObject.SetActive (flag);
		}
	}
}
