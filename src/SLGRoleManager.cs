/*
 * Drives one role model rendered into a UI raw image, plus the background, effect node and prop
 * nodes built around it. InitIdle builds the render unit and prop nodes and leaves the model
 * hidden; ActiveIdle swaps the model when the role id changes, then loads the background and
 * effects and shows the model. Every animation method starts with HideSLGAllEfect, which stops
 * this component's coroutines and hides or recycles effects and props, then cross-fades the
 * animator; all but PlayerAnimNormal also activate a named effect and schedule its hide. Mood
 * animations restart themselves every nine seconds while the model is shown, and Release tears
 * everything down and destroys this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SLGRoleManager : MonoBehaviour
{
    // Effect
    private const string EFFECTPATH             = "Prefabs/Effects/{0}";
    /// <summary>
    /// Filled with the role id and an effect name: role 1101 with Happy1 gives
    /// Escence_03_1101_Happy1(Clone), the child name looked up under the effect node.
    /// </summary>
    private const string EFFECTNAME             = "Escence_03_{0}_{1}(Clone)";
    // Time
    private const float mHideModelTime          = 5.5f;
    /// <summary>
    /// Seconds an activated effect stays on before its delayed hide turns it off.
    /// </summary>
    private const float mHideEffectTime         = 6f;

    // Model
    private RenderIdleUnit mIdleUnit;
    private Animator mAnimator;                 // Role动作控制器

    /// <summary>
    /// Shared by the model and the SLGProp node, so prop offsets line up with the model.
    /// </summary>
    private Vector3 mIdlePos            = new Vector3(0f, -0.99f, 0f);
    private Vector3 mIdleRota           = new Vector3(-10f, 0f, 0f);

    /// <summary>
    /// Parsed as an integer for every config lookup and compared with the ActiveIdle argument to
    /// decide whether the model must be rebuilt.
    /// </summary>
    private string mRoleName;                   // 当前角色名字

    // Trans
    private Transform mEffectTrans;             // 节点特效
    private Transform mSLGPropTrans;            // 场景道具Trans
    private Transform mSLGBathTrans;            // 洗澡道具Trans
    private Transform mSLGFeedTrans;            // 喂食道具Trans
    private Transform mSLGPlayTrans;            // 嬉戏道具Trans

    // Special Effect
    private GameObject mSLGBG;                  // 背景
    /// <summary>
    /// Taken out of the effect node and hung on a model bone, so it is hidden and recycled
    /// separately from the other effects.
    /// </summary>
    private GameObject m1101BoneEffect;         // 骨骼特效,1101玩耍

    private void OnDestroy()
    {
        Release();
    }

    // 外部调用,进入系统退出系统统一调动此方法
    public void Release()
    {
        // The bone effect is recycled first because it hangs on the model, not under the effect
        // node, so RecycleEffect would not reach it.
        ResetBoneEffect();
        RecycleEffect();
        if (mIdleUnit != null)
        {
            mIdleUnit.ReleaseSourse();
            mIdleUnit = null;
        }
        mAnimator = null;
        mEffectTrans = null;
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// 重置骨骼特效
    /// </summary>
    private void ResetBoneEffect()
    {
        if (m1101BoneEffect != null)
        {
            SceneResourceManager.Instance.Recycle(m1101BoneEffect);
            m1101BoneEffect = null;
        }
    }

    private void ResetPropTrans()
    {
        // Only the references are cleared; CreateSLGPropNode then sees a null prop node and builds
        // a new one.
        mSLGPropTrans = null;
        mSLGBathTrans = null;
        mSLGFeedTrans = null;
        mSLGPlayTrans = null;
    }

    // 初始化头像
    public void InitIdle(UIRawImage rawImg)
    {
        ResetBoneEffect();
        ResetPropTrans();
        this.mIdleUnit = new RenderIdleUnit(rawImg);
        this.mIdleUnit.ClearIdles(-0.5f);
        this.mIdleUnit.pRenderTexObj.pCameraOrthographicSize = 2.7f;
        // The first model comes from the player's in-game model name, while ActiveIdle loads later
        // models by parsed role id.
        this.mAnimator = this.mIdleUnit.AddIdle(RCPlayerData.Instance.pInGameModelName, mIdlePos);
        this.mIdleUnit.pIdleTrans.localEulerAngles = mIdleRota;
        this.mRoleName = mIdleUnit.GetIdleName();
        CreateSLGPropNode();
        // Starting hidden leaves mActive false, so the mood animations return early until ShowIdle
        // runs.
        HideIdle();
    }

    // 激活头像
    public void ActiveIdle(string roleName)
    {
        // Called before InitIdle, this does nothing.
        if (mIdleUnit == null)   
        {
            return;
        }
        // With 1101 loaded, ActiveIdle("1101") keeps the model and props, while "1102" rebuilds
        // them; roleName must parse as an integer.
        if (this.mRoleName != roleName)
        {
            RecycleEffect();
            if (mEffectTrans != null)
            {
                // The effect node is destroyed so CommondNodeEffect creates a new one and fills it
                // from the new role's effect list.
                GameObject.Destroy(mEffectTrans.gameObject);
                mEffectTrans = null;
            }
            ResetPropTrans();
            ResetBoneEffect();
            this.mIdleUnit.ClearIdles(-0.5f);
            this.mAnimator = mIdleUnit.AddIdle(int.Parse(roleName), mIdlePos);
            this.mIdleUnit.pIdleTrans.localEulerAngles = mIdleRota;
            this.mRoleName = mIdleUnit.GetIdleName();
            CreateSLGPropNode();
        }
        // Runs whether or not the role changed.
        CreateSelfEffects();
        ShowIdle();
    }

    //---------回收特效此处代码统一管理
    private void RecycleEffect()
    {
        if (mSLGBG != null)
        {
            SceneResourceManager.Instance.Recycle(mSLGBG);
            mSLGBG = null;
        }
        if (mEffectTrans == null)
        {
            return;
        }
        // The count is taken once before the loop, and each pass recycles whatever is currently at
        // index 0.
        int childCount = mEffectTrans.childCount;
        for (int i = 0; i < childCount; i++)
        {
            SceneResourceManager.Instance.Recycle(mEffectTrans.GetChild(0).gameObject);
        }
    }
    //--------------结束

    //---------全局特效---绑定在根节点的特效
    private void CreateSelfEffects()
    {
        if (mIdleUnit == null)
        {
            return;
        }

        // 背景
        if (mSLGBG == null)
        {
            // Loaded only while no background is held; RecycleEffect clears the reference so the
            // next activation loads it again.
            mSLGBG = SceneResourceManager.Instance.GetScene("SLGBG", "Prefabs/GameScene/{0}");
            if (mSLGBG != null)
            {
                mSLGBG.transform.parent = this.mIdleUnit.pIdleTrans.parent;
                mSLGBG.transform.localPosition = new Vector3(0f, 0.5f, 6f);
                mSLGBG.transform.localRotation = Quaternion.identity;
                mSLGBG.transform.localScale = new Vector3(3.089871f, mHideModelTime, 2.999826f);
            }
        }

        // This order is required: SpecialBoneEffect finds the bone effect by name among the
        // children CommondNodeEffect has just loaded.
        CommondNodeEffect();
        SpecialBoneEffect();
    }
    //-------- 结束

    /// <summary>
    /// 通用特效，根据角色ID,读取SLGEffect表，创建对应的特效
    /// </summary>
    private void CommondNodeEffect()
    {
        if (mEffectTrans == null)
        {
            // The effect node sits beside the model under the model's parent, with a neutral local
            // transform.
            GameObject node = new GameObject("Effect");
            node.transform.parent = mIdleUnit.pIdleTrans.parent;
            node.transform.localPosition = Vector3.zero;
            node.transform.localRotation = Quaternion.identity;
            node.transform.localScale = Vector3.one;
            mEffectTrans = node.transform;
        }
        if (mEffectTrans != null)
        {
            // Each listed effect is loaded under the effect node and left inactive; PlayEffect
            // later activates it by its clone name.
            List<string> effectList = ConfigDataT<RCSLGEffectData>.dataMap[int.Parse(mRoleName)].effect;
            foreach (var effect in effectList)
            {
                GameObject go = SceneResourceManager.Instance.GetScene(effect, EFFECTPATH);
                if (go != null)
                {
                    go.transform.SetParent(mEffectTrans);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.transform.localScale = Vector3.one;
                    go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 骨骼特效
    /// </summary>
    private void SpecialBoneEffect()
    {
        switch (mRoleName)
        {
            case "1101":
                // Only role 1101 has a bone effect; the bone is searched under the model's first
                // child.
                Transform boneTrans = mIdleUnit.pIdleTrans.GetChild(0).FindChild("Bip001/Bip001 Pelvis/Bone001/Bone002/Bone003/Bone004/Bone005");
                if (boneTrans != null && mEffectTrans != null)
                {
                    Transform boneEffectTrans = mEffectTrans.FindChild("Escence_03_1101_Happy1_Bone005(Clone)");
                    m1101BoneEffect = boneEffectTrans != null ? boneEffectTrans.gameObject : null;
                    if (m1101BoneEffect != null)
                    {
                        // Reparenting takes it out from under the effect node, so HideNodeEffect
                        // and RecycleEffect skip it and HideBoneEffect and ResetBoneEffect handle
                        // it.
                        m1101BoneEffect.transform.SetParent(boneTrans);
                        m1101BoneEffect.transform.localPosition = Vector3.zero;
                        m1101BoneEffect.transform.localRotation = Quaternion.identity;
                        m1101BoneEffect.transform.localScale = Vector3.one;
                        m1101BoneEffect.SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 1.创建提取并管理特效道具;
    /// 2.若已提取，直接管理即可
    /// </summary>
    private void CreateSLGPropNode()
    {
        if (mIdleUnit == null)
        {
            return;
        }
        // The prop node and its three children are built once per model; later calls reuse them.
        if (mSLGPropTrans == null)
        {
            GameObject node = new GameObject("SLGProp");
            node.transform.SetParent(mIdleUnit.pIdleTrans.parent);
            node.transform.localPosition = mIdlePos;
            node.transform.localEulerAngles = mIdleRota;
            node.transform.localScale = Vector3.one;
            mSLGPropTrans = node.transform;
            CreateSLGPropChildNode();
        }
    }

    private void CreateSLGPropChildNode()
    {
        if (mSLGPropTrans == null)
        {
            return;
        }
        // The index picks this role's offsets from the three position arrays; a role with no entry
        // there uses slot 0, as an unknown id does.
        int index = SingletonNoMono<MainSceneDef>.Instance.GetRoleIndex(int.Parse(mRoleName));
        // Only the play array's length is checked, and the same index then selects the feed and
        // bath offsets.
        if (index >= SingletonNoMono<MainSceneDef>.Instance.pPlayPropPos.Length)
        {
            index = 0;
        }
        GameObject node = new GameObject("SLGPlay");
        node.transform.SetParent(mSLGPropTrans);
        node.transform.localPosition = SingletonNoMono<MainSceneDef>.Instance.pPlayPropPos[index];
        node.transform.localRotation = Quaternion.identity;
        node.transform.localScale = Vector3.one;
        mSLGPlayTrans = node.transform;

        node = new GameObject("SLGFeed");
        node.transform.SetParent(mSLGPropTrans);
        node.transform.localPosition = SingletonNoMono<MainSceneDef>.Instance.pFeedPropPos[index];
        node.transform.localRotation = Quaternion.identity;
        node.transform.localScale = Vector3.one;
        mSLGFeedTrans = node.transform;

        node = new GameObject("SLGBath");
        node.transform.SetParent(mSLGPropTrans);
        node.transform.localPosition = SingletonNoMono<MainSceneDef>.Instance.pBathPropPos[index];
        node.transform.localRotation = Quaternion.identity;
        node.transform.localScale = Vector3.one;
        mSLGBathTrans = node.transform;
    }

    // 隐藏头像
    public void HideIdle()
    {
        if (mIdleUnit == null)
        {
            return;
        }
        // mActive gates the mood animations, and clearing it ends their nine-second restart chain
        // at its next step.
        mActive = false;
        mIdleUnit.ShowHideRenderIdle(false);
    }

    // 显示头像
    public void ShowIdle()
    {
        if (mIdleUnit == null)
        {
            return;
        }
        mActive = true;
        mIdleUnit.ShowHideRenderIdle(true);
    }
    bool mActive = false;
    /// <summary>
    /// Runs the action once after the delay; the repetition comes from the mood methods passing a
    /// lambda that calls themselves again.
    /// </summary>
    private IEnumerator LoopAni(Action<bool> action, float startTime)
    {
        yield return new WaitForSeconds(startTime);
        if (action != null)
        {
            action(true);
            action = null;
        }
    }

    #region//Animation
    /// <summary>
    /// Each run hides effects and stops this component's pending coroutines, plays Happy with its
    /// effect and, for role 1101, the bone effect, then schedules itself again in nine seconds.
    /// </summary>
    public void PlayerAnimHappy()
    {
        if (mAnimator == null)
        {
            return;
        }
        if (mActive == false)
        {
            return;
        }

        CommonCrossFade("Happy");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Happy1"), mHideEffectTime);
        PlayBoneEffect(m1101BoneEffect, mHideEffectTime);
        float time = SingletonNoMono<MainSceneDef>.Instance.GetHappyTime(int.Parse(mRoleName));
        StartCoroutine(LoopAni((flag) =>
        {
            PlayerAnimHappy();
        }, 9f));
    }

    // 正常状态
    public void PlayerAnimNormal()
    {
        // Unlike the mood animations it has no mActive gate, effect or restart, but its cross-fade
        // still cancels any pending mood restart.
        if (mAnimator == null)
        {
            return;
        }
        CommonCrossFade("Normal1");
    }

    // 无聊状态
    public void PlayerAnimBored()
    {
        if (mAnimator == null)
        {
            return;
        }
        if (mActive == false)
        {
            return;
        }

        // The same nine-second cycle as PlayerAnimHappy, using the Boring1 state and effect and no
        // bone effect.
        CommonCrossFade("Boring1");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Boring1"), mHideEffectTime);
        float time = SingletonNoMono<MainSceneDef>.Instance.GetBoredTime(int.Parse(mRoleName));
        StartCoroutine(LoopAni((flag) =>
        {
            PlayerAnimBored();
        }, 9f));
    }

    // 脏兮兮状态
    public void PlayerAnimDirty()
    {
        if (mAnimator == null)
        {
            return;
        }
        if (mActive == false)
        {
            return;
        }

        // The same nine-second cycle, using the Dirty1 state and effect.
        CommonCrossFade("Dirty1");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Dirty1"), mHideEffectTime);
        float time = SingletonNoMono<MainSceneDef>.Instance.GetDirtyTime(int.Parse(mRoleName));
        StartCoroutine(LoopAni((flag) =>
        {
            PlayerAnimDirty();
        }, 9f));
    }

    // 饥饿状态
    public void PlayerAnimHungry()
    {
        if (mAnimator == null)
        {
            return;
        }
        if (mActive == false)
        {
            return;
        }

        // The same nine-second cycle, using the Hunger1 state and effect.
        CommonCrossFade("Hunger1");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Hunger1"), mHideEffectTime);
        float time = SingletonNoMono<MainSceneDef>.Instance.GetHungryTime(int.Parse(mRoleName));
        StartCoroutine(LoopAni((flag) =>
        {
            PlayerAnimHungry();
        }, 9f));
    }

    private void CommonPart(string aniName)
    {
        HideSLGAllEfect();
        // "Happy" becomes the trigger parameter "HappyTrigger".
        string name = aniName + "Trigger";
        mAnimator.SetTrigger(name);
    }

    private void CommonCrossFade(string stateName)
    {
        HideSLGAllEfect();
        // A zero fixed duration switches to the state at once, after the previous effects and
        // props have been cleared.
        mAnimator.CrossFadeInFixedTime(stateName, 0f);
    }

    // 洗澡
    public void PlayerAnimShower(float time = mHideModelTime)
    {
        if (mAnimator == null)
        {
            return;
        }
        CommonCrossFade("Shower");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Bathe"), mHideEffectTime);

        // The bath effect still plays when there is no bath node; only the prop is skipped.
        if (mSLGBathTrans == null)
        {
            return;
        }
        int roleId = int.Parse(mRoleName);
        // By default the prop lasts 5.5 seconds, so it is recycled half a second before the effect
        // hides.
        StartCoroutine(CommonInitProp(mSLGBathTrans, ConfigDataT<RCSLGPropData>.dataMap[roleId].showerTub, time));
    }

    // 玩耍
    public void PlayerAnimPlay(float time = mHideModelTime)
    {
        if (mAnimator == null)
        {
            return;
        }
        CommonCrossFade("Play");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Play"), mHideEffectTime);

        if (mSLGPlayTrans == null)
        {
            return;
        }
        int roleId = int.Parse(mRoleName);
        // Play has the same flow as shower, using the play node and the role's playProp.
        StartCoroutine(CommonInitProp(mSLGPlayTrans, ConfigDataT<RCSLGPropData>.dataMap[roleId].playProp, time));
    }

    // 喂食
    public void PlayerAnimFeed(float time = mHideModelTime)
    {
        if (mAnimator == null)
        {
            return;

        }
        CommonCrossFade("Feed");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Eat"), mHideEffectTime);

        if (mSLGFeedTrans == null)
        {
            return;
        }
        int roleId = int.Parse(mRoleName);
        // Feed has the same flow, using the feed node and the role's foodProp.
        StartCoroutine(CommonInitProp(mSLGFeedTrans, ConfigDataT<RCSLGPropData>.dataMap[roleId].foodProp, time));
    }

    // 过渡状态
    public void PlayerAnimTransition()
    {
        if (mAnimator == null)
        {
            return;

        }
        CommonCrossFade("Transition");
        PlayEffect(string.Format(EFFECTNAME, mRoleName, "Transition"), mHideEffectTime);
    }

    private IEnumerator CommonInitProp(Transform parentNode, string propName, float hideTime)
    {
        GameObject go = null;
        go = SceneResourceManager.Instance.GetScene(propName, "Prefabs/GameScene/Develop/{0}");
        if (go != null)
        {
            go.transform.SetParent(parentNode);
            go.transform.localPosition = Vector3.zero;
            // Props face the model by turning 180 degrees about Y.
            go.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            go.transform.localScale = Vector3.one;
        }
        // If HideSLGAllEfect stops this coroutine during the wait, the prop is not recycled here;
        // RecyclePropChildren recycles it instead.
        yield return new WaitForSeconds(hideTime);
        if (go != null)
        {
            SceneResourceManager.Instance.Recycle(go);
        }
    }
    #endregion

    #region//特效
    private void PlayEffect(string name, float hideTime = mHideEffectTime)
    {
        if (mEffectTrans == null)
        {
            return;
        }
        // If no child has this name, nothing is activated, but the delayed hide is still
        // scheduled.
        Transform effectTrans = mEffectTrans.FindChild(name);
        GameObject go = effectTrans != null ? effectTrans.gameObject : null;
        if (go != null)
        {
            go.SetActive(true);
        }
        HideEffect(name, hideTime);
    }

    private void HideEffect(string name, float hideTime)
    {
        StartCoroutine(DealyHideEffect(name, hideTime));
    }

    private IEnumerator DealyHideEffect(string name, float time)
    {
        yield return new WaitForSeconds(time);
        // The effect is looked up again after the wait, because the effect node may have been
        // destroyed or replaced meanwhile.
        Transform effectTrans = mEffectTrans != null ? mEffectTrans.FindChild(name) : null;
        GameObject go = effectTrans != null ? effectTrans.gameObject : null;
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    public void PlayBoneEffect(GameObject go, float hideTime = mHideEffectTime)
    {
        if (go == null)
        {
            return;
        }
        go.SetActive(true);
        StartCoroutine(DealyHideBoneEffect(go, hideTime));
    }

    private IEnumerator DealyHideBoneEffect(GameObject go, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);
        go.SetActive(false);
    }
    #endregion

    public void HideSLGAllEfect()
    {
        // Does nothing until InitIdle has created the render unit.
        if (mIdleUnit == null)
        {
            return;
        }
        // This also stops the mood loops and delayed effect hides started by this component, and
        // recycles any props still shown.
        StopAllCoroutines();
        RecyclePropChildren(mSLGBathTrans);
        RecyclePropChildren(mSLGFeedTrans);
        RecyclePropChildren(mSLGPlayTrans);
        HideNodeEffect();
        HideBoneEffect();
    }

    private void RecyclePropChildren(Transform node)
    {
        if (node == null)
        {
            return;
        }
        // Walks from the last child down, so indices still to be visited stay valid if recycling
        // detaches a child.
        for (int i = node.childCount - 1; i >= 0; i--)
        {
            SceneResourceManager.Instance.Recycle(node.GetChild(i).gameObject);
        }
    }

    private void HideNodeEffect() 
    {
        if (mEffectTrans == null)
        {
            return;
        }
        // Effects are only deactivated, not recycled, so PlayEffect can find and reuse them by
        // name.
        int childCount = mEffectTrans.childCount;
        for (int i = 0; i < childCount; i++)
        {
            mEffectTrans.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void HideBoneEffect()
    {
        if (m1101BoneEffect != null)
        {
            m1101BoneEffect.SetActive(false);
        }
    }
}
