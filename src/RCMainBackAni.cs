/*
 * Runs a two-copy background animation cycle, one green and one red, through a small state
 * machine. Create spawns both copies hidden and enters Step1. Entering a state resets a timer, and
 * Update moves Hide1 to Step2 and Hide2 to Step1 after six seconds. Animator states carrying
 * MainBackAniState drive the rest, so the cycle runs Step1, Hide1, Step2, Hide2 and back to Step1,
 * with the red copy appearing one second after the green via Invoke. NotifyRecycle stops the cycle
 * and returns both copies to the spawner.
 */
using UnityEngine;

/// <summary>
/// 背景动画
/// </summary>
public class RCMainBackAni : MonoSingleton<RCMainBackAni> 
{
    public enum EBackAniType
    {
        None,
        Step1,
        Step2,
        Hide1,
        Hide2,
    }

    EBackAniType mEBackAniType;

    float mIntervalTimer;

    /// <summary>
    /// 创建完毕
    /// </summary>
    bool mIsCreate;

    Transform mTransGreen;
    Transform mTransRed;

    /// <summary>
    /// 公共函数
    /// </summary>
    public void Create()
    {
        base.gameObject.SetActive(true);

        mTransGreen = GameSpawnManager.Instance.SpawnUI("BackAni", "Prefabs/MSHero/BackAni", 1);
        mTransGreen.gameObject.SetActive(false);
        mTransRed = GameSpawnManager.Instance.SpawnUI("BackAniRed", "Prefabs/MSHero/BackAniRed", 1);
        mTransRed.gameObject.SetActive(false);

        mIsCreate = true;
        // Called after mIsCreate is set so that SetStatue does not return early.
        SetStatue(EBackAniType.Step1);
    }
	
    /// <summary>
    /// 设置状态
    /// </summary>
    public void SetStatue(EBackAniType type)
    {
        if (!mIsCreate) return;

        mEBackAniType = type;
        mIntervalTimer = 0;
        switch (mEBackAniType)
        {
            case EBackAniType.None:
                if (mTransGreen != null) mTransGreen.gameObject.SetActive(false);
                if (mTransRed != null) mTransRed.gameObject.SetActive(false);
                break;
            case EBackAniType.Step1:
                #region 阶段1
                if (mTransGreen != null)
                {
                    mTransGreen.position = Vector3.zero;
                    mTransGreen.rotation = Quaternion.identity;
                    mTransGreen.gameObject.SetActive(true);
                }
                if (mTransRed != null)
                {
                    // In Step1 the red copy is only repositioned; it becomes visible when
                    // NotifyDisplayRed's delayed call runs.
                    mTransRed.position = Vector3.zero;
                    mTransRed.rotation = Quaternion.identity;
                }
                #endregion
                break;
            case EBackAniType.Step2:
                #region 阶段2
                if (mTransGreen != null)
                {
                    mTransGreen.position = new Vector3(3, 0, -147);
                    mTransGreen.eulerAngles = new Vector3(0, 180, 0);
                    mTransGreen.gameObject.SetActive(true);
                    mTransGreen.GetChild(0).GetComponent<Animator>().SetTrigger("Step2Trigger");
                }
                // The red copy is placed and triggered one second later through Invoke by method
                // name, so renaming DealyDisplayRed2 breaks this step.
                Invoke("DealyDisplayRed2", 1.0f);
                #endregion
                break;
            case EBackAniType.Hide1:
            case EBackAniType.Hide2:
                #region 阶段3
                if (mTransGreen != null) mTransGreen.gameObject.SetActive(false);
                if (mTransRed != null) mTransRed.gameObject.SetActive(false);
                #endregion
                break;
            default:break;
        }
    }

    /// <summary>
    /// 通知场景回收
    /// </summary>
    public void NotifyRecycle()
    {
        // Deactivating first fires OnDisable, which cancels any pending delayed reveal before the
        // copies are despawned.
        base.gameObject.SetActive(false);
        SetStatue(EBackAniType.None);
        if (mTransGreen != null)
        {
            GameSpawnManager.Instance.DespawnUI(mTransGreen);
        }
        if (mTransRed != null)
        {
            GameSpawnManager.Instance.DespawnUI(mTransRed);
        }
    }

    /// <summary>
    /// 通知显示红色
    /// </summary>
    public void NotifyDisplayRed()
    {
        Invoke("DealyDisplayRed", 1.0f);
    }

    void DealyDisplayRed()
    {
        if (mTransRed != null)
        {
            mTransRed.position = Vector3.zero;
            mTransRed.gameObject.SetActive(true);
        }
    }

    void DealyDisplayRed2()
    {
        if (mTransRed != null)
        {
            mTransRed.position = new Vector3(3, 0, -147);
            mTransRed.eulerAngles = new Vector3(0, 180, 0);
            mTransRed.gameObject.SetActive(true);
            mTransRed.GetChild(0).GetComponent<Animator>().SetTrigger("Step2Trigger");
        }
    }

    void Update()
    {
        if (mEBackAniType == EBackAniType.None) return;

        // The timer grows in every state except None, but only Hide1 and Hide2 act on it.
        mIntervalTimer += Time.deltaTime;
        switch (mEBackAniType)
        {
            case EBackAniType.None:
                break;
            case EBackAniType.Step1:
                break;
            case EBackAniType.Step2:
                break;
            case EBackAniType.Hide1:
                if (mIntervalTimer >= 6)
                    SetStatue(EBackAniType.Step2);
                break;
            case EBackAniType.Hide2:
                if (mIntervalTimer >= 6)
                    SetStatue(EBackAniType.Step1);
                break;
            default:break;
        }
    }

    void OnDisable()
    {
        // Drops pending DealyDisplayRed and DealyDisplayRed2 calls so that a disabled object does
        // not later show the red copy.
        CancelInvoke();
    }
}
