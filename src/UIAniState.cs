/*
 * Animator state behaviour that toggles a UIAniProp found on the animator's parent transform.
 * Entering a state typed Idle1 shows the prop and leaving it hides it; the enum name is passed as
 * the animation name. The other enum values do nothing on enter or exit.
 */
using UnityEngine;
using RewrieteInspector;

/// <summary>
/// 角色动画中的我休闲动作与召唤动作 
/// </summary>
public class UIAniState : StateMachineBehaviour
{
	public enum EUIAniType
	{
		None,

		Idle1,
		Idle2,
		Start1,
	}

	[Rename("动画类型")]
	public EUIAniType mEUIAniType;

	private UIAniProp mUIAniProp;

	/// <summary>
	/// 播放动画
	/// </summary>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateEnter(animator, stateInfo, layerIndex);

		switch (mEUIAniType)
		{
			case EUIAniType.None:
				break;

			case EUIAniType.Idle1:
				GetUIAniProp(animator.transform.parent, 0);
                break;

		}
	}

	/// <summary>
	/// 停止动画
	/// </summary>
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateExit(animator, stateInfo, layerIndex);

		switch (mEUIAniType)
		{
			case EUIAniType.None:
				break;

			case EUIAniType.Idle1:
				GetUIAniProp(animator.transform.parent, 1);
                break;
		}
	}

	/// <summary>
	/// type 0 shows the prop and 1 hides it. The component is looked up again on every call, and
	/// mUIAniProp is overwritten each time.
	/// </summary>
	private void GetUIAniProp(Transform trans, int type = 0)
	{
		mUIAniProp = trans.GetComponent<UIAniProp>();
		if (mUIAniProp != null)
		{
			switch (type)
			{
				case 0:
					// For Idle1, ToString gives "Idle1", which UIAniProp matches only when pId is
					// 5101.
					mUIAniProp.ActiveProp(mEUIAniType.ToString(), true);
					break;

				case 1:
					mUIAniProp.ActiveProp(mEUIAniType.ToString(), false);
					break;
			}
		}
	}
}
