/*
 * Animator state behaviour whose inspector-chosen pEBackAniType decides what happens when its
 * state is entered, linking the background clips to RCMainBackAni. Action3 asks RCMainBackAni to
 * reveal the red copy after its one-second delay. End1 and End2 move it into Hide1 or Hide2, which
 * starts its six-second wait, and Hide deactivates the animated object's parent.
 */
using UnityEngine;

/// <summary>
/// 背景动画事件
/// </summary>
public class MainBackAniState : StateMachineBehaviour
{
    public enum EBackAniType
    {
        Action1,
        Action2,
        Action3,
        End1,
        End2,
        Hide
    }

    /// <summary>
    /// 动作特效名称
    /// </summary>
    [RewrieteInspector.Rename("动作1特效名")]
    public string pEftName1;

    /// <summary>
    /// 动作特效名称2
    /// </summary>
    [RewrieteInspector.Rename("动作2特效名")]
    public string pEftName2;

    /// <summary>
    /// 动作特效名称3
    /// </summary>
    [RewrieteInspector.Rename("动作3特效名")]
    public string pEftName3;

    /// <summary>
    /// 背景动作类型
    /// </summary>
    [RewrieteInspector.Rename("背景动作类型")]
    public EBackAniType pEBackAniType;

    Transform mTrans;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        // The parent is looked up on the first state entry only and reused by later entries.
        if (mTrans == null)
        {
            mTrans = animator.transform.parent;
        }
        switch (pEBackAniType)
        {
            // Action1 and Action2 do nothing on entry.
            case EBackAniType.Action1:
                break;
            case EBackAniType.Action2:
                break;
            case EBackAniType.Action3:
                MonoSingleton<RCMainBackAni>.Instance.NotifyDisplayRed();
                break;
            case EBackAniType.End1:
                MonoSingleton<RCMainBackAni>.Instance.SetStatue(RCMainBackAni.EBackAniType.Hide1);
                break;
            case EBackAniType.End2:
                MonoSingleton<RCMainBackAni>.Instance.SetStatue(RCMainBackAni.EBackAniType.Hide2);
                break;
            case EBackAniType.Hide:
                animator.transform.parent.gameObject.SetActive(false);
                break;
            default:break;
        }
    }

    /// <summary>
    /// 激活指定特效
    /// </summary>
    void ActiveSpecificEft(string name)
    {
        // Each child of "Effect" is enabled only if its name matches; every other child is turned
        // off.
        Transform trans = mTrans.FindChild("Effect");
        for (int i = 0, max = trans.childCount; i < max; i++)
        {
            if (trans.GetChild(i).name.Equals(name))
            {
                trans.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                trans.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
