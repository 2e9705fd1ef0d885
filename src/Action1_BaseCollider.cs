/*
 * Plays the door's action clip when the player enters the trigger, then switches the collider off,
 * so each instance reacts only to its first hit after Init.
 */
using UnityEngine;

/// <summary>
/// 需要动作
/// 您被吸进带鱼星所在洞口
/// 第一次命中后消失
/// </summary>
public class Action1_BaseCollider : ActionBaseCollider {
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
			ColliderAni.Play (ActionState);
			SetCollider (false);
			break;
		case PropType.DisappearPoint5:
			ColliderAni.Play (ActionState);
			SetCollider (false);
			break;
		case PropType.DoubleSidedWall01:
			// Wall 01 plays its clip only while the section manager's random prop flag is set, but
			// its collider is disabled either way.
			if (SceneSectionManager.Instance.RandomPropFlag) {
				ColliderAni.Play (ActionState);
			}
			SetCollider (false);
			break;
		case PropType.DoubleSidedWall02:
			ColliderAni.Play (ActionState);
			SetCollider (false);
			break;
		default:
			break;
		}
	}
}
