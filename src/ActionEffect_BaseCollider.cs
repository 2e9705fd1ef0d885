/*
 * When the player enters a trigger of either double-sided wall type, it turns on the camera's
 * award speed-line effect and then disables the Collider_Effect child, so the effect fires once.
 */
using UnityEngine;

/// <summary>
/// 设置动画类碰撞触发
/// 播放动画后关闭碰撞力
/// </summary>
public class ActionEffect_BaseCollider : BaseCollider {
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
		case PropType.DoubleSidedWall01:
			// Wall 01 shows the lines only while the random prop flag is set; the collider is
			// switched off regardless.
			if (SceneSectionManager.Instance.RandomPropFlag) {
				SEHCameraManage.Instance.ShowAwardSpaceSpeedLine(true);
			}
			SetCollider (false);
			break;
		case PropType.DoubleSidedWall02:
				SEHCameraManage.Instance.ShowAwardSpaceSpeedLine(true);
			SetCollider (false);
			break;
		default:
			break;
		}
	}
	
	protected override void SetCollider (bool flag)
	{
		Transform _tfTemp = goTf_PParent.GetChild (0).Find ("Collider_Effect");
		if (_tfTemp != null) {
			_tfTemp.gameObject.SetActive (flag);
		}
	}
}
