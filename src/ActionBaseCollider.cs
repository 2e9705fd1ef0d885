/*
 * Shared base for the door-style colliders. Init finds the EffectAnimation child, activates it,
 * sorts its clips into idle, action, disappear and third-state names by substring, and starts the
 * idle clip. Subclasses play those stored names from their trigger handlers.
 */
using UnityEngine;

/// <summary>
/// 设置动画类碰撞触发
/// 播放动画后关闭碰撞力
/// </summary>
public class ActionBaseCollider : BaseCollider {

	protected const string DoorIdle = "DoorIdle";
	protected const string DoorAction = "DoorAction";
	protected const string DoorDisappear = "DoorDisappear";
	protected const string DoorThirdState = "DoorThirdState";
	protected const string EffectAnimation = "EffectAnimation";
	
	/// <summary>
	/// 碰撞器</summary>
	protected Animation ColliderAni;
	
	protected string IdleState;
	protected string ActionState;
	protected string DisappearState;
	protected string ThirdState;
	
	public override void Init (PropType _pType, int _data = 0, string _baseData = "0", int _propSection = 0)
	{
		base.Init (_pType, _data, _baseData, _propSection);

		Transform _tfTemp = goTf_PParent.GetChild (0).FindChild (EffectAnimation);
		// Without an EffectAnimation child, ColliderAni stays unset and every state name stays
		// null.
		if (_tfTemp != null) {
			ColliderAni = goTf_PParent.GetChild (0).FindChild (EffectAnimation).GetComponent<Animation> ();
			ColliderAni.transform.gameObject.SetActive(true);
			
			// Each clip goes to the first key its name contains, in the order idle, action,
			// disappear, third. A key that matches no clip leaves its field null.
			foreach (AnimationState subState in ColliderAni) {
				if(subState.name.Contains(DoorIdle)){
					IdleState = subState.name;
				}else if(subState.name.Contains(DoorAction)){
					ActionState = subState.name;
				}else if(subState.name.Contains(DoorDisappear)){
					DisappearState = subState.name;
				}else if(subState.name.Contains(DoorThirdState)){
					ThirdState = subState.name;
				}
			}
			
			ColliderAni.Play (IdleState);
		}
	}
}
