/*
 * Boss health bar that spreads HP across stacked fill images and registers with RCUILogic while
 * shown. UpdateBossHpInfo redraws the fills and plays a one-at-a-time tween on the bar and image.
 * At zero HP it reports a Boss collision to TaskCalManager and hides. It also keeps per-monster HP
 * bars by id, updating and despawning them, and recycles any left over on hide before firing the
 * callback once.
 */
using System.Collections.Generic;
using UnityEngine;
using UGUI;

public class BossUIInfo : UIElement,IFightUpdateInfo {
    #region Params
    const string HPPATH = "Prefabs/GameScene/UI/{0}";
    const string HPNAME = "MonsHp";
    #endregion
    #region Model
    // UI
    List<UIImage> mListImgHp;   // Initial
    System.Action<bool> mAction;
    private Dictionary<int, MonsHpLogic> mDicMonsHp = new Dictionary<int, MonsHpLogic>();
    #endregion
    #region Function
    Transform mTransMonsHp;

    Transform mTransHp;
    /// <summary>
    /// Index 0 is the Hp tween and index 1 the Image tween; PlayHpEffect checks and hooks only
    /// index 0.
    /// </summary>
    List<UGUI.UITweenerBase> mUIBossHp = new List<UITweenerBase>();
    /// <summary>
    /// Start transforms captured once so ResetHpAni can undo what the tweens moved.
    /// </summary>
    Vector3 mHpPos;
    Vector3 mHpRota;

    Vector3 mImgPos;
    Transform mTransImg;
    #endregion
    #region override

    protected override void OnCreate()
    {
        mListImgHp = new List<UIImage>();
        mTransHp = transform.FindChild("Hp");
        for (int i = 0, max = mTransHp.childCount; i < max; i++)
        {
            UIImage uiImg = GetElement<UIImage>("Hp/Fill"+(i+1));
            mListImgHp.Add(uiImg);
        }

        mTransMonsHp = transform.FindChild(HPNAME);

        mUIBossHp.Add(mTransHp.GetComponent<UITweenerBase>());
        mHpPos = mTransHp.localPosition;
        mHpRota = mTransHp.localEulerAngles;

        mTransImg = transform.FindChild("Image");
        mUIBossHp.Add(mTransImg.GetComponent<UITweenerBase>());
        mImgPos = mTransImg.localPosition;
    }

    void PreLoadMonsBlood()
    {
    }

    public void SetAction(System.Action<bool> action)
    {
        mAction = action;
    }

    /// <summary>
    /// Each image holds maxHp divided by the image count. For example, maxHp 300 with 3 images
    /// gives 100 each; curHp 250 leaves images 0 and 1 full and image 2 at 0.5. Images past the
    /// partial one are hidden until ResetHp on the next show. maxHp must be at least the image
    /// count so the per-image share is not zero.
    /// </summary>
    void RefreshHpImg(int curHp, int maxHp)
    {
        int fillCount = maxHp / mListImgHp.Count;
        int curFull = curHp / fillCount;
        int curHolf = curHp % fillCount;
        for (int i = 0, max = mListImgHp.Count; i < max; i++)
        {
            if (i <= curFull-1)
            {
                mListImgHp[i].image.fillAmount = 1;
            }
            else
            {
                mListImgHp[i].image.fillAmount = (float)curHolf / (float)fillCount;
                if (i+1 < mListImgHp.Count)
                {
                    mListImgHp[i + 1].Hide();
                }
            }
        }
        PlayHpEffect();
        // Zero or negative HP counts the boss once and closes the bar.
        if (curHp <= 0)
        {
            TaskCalManager.Instance.Collision(TaskCalType.Boss, 1);
            Hide();
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);
        ResetHp();
        ResetHpAni();
    }

    void ResetHp()
    {
        for (int i = 0, max = mListImgHp.Count; i < max; i++)
        {
            mListImgHp[i].image.fillAmount = 1;
            mListImgHp[i].Show();
        }
    }

    void ResetHpAni()
    {
        for (int i = 0, max = mUIBossHp.Count; i < max; i++)
        {
            mUIBossHp[i].enabled = false;
        }

        mTransHp.localPosition = mHpPos;
        mTransHp.localEulerAngles = mHpRota;
        mTransHp.localScale = Vector3.one;

        mTransImg.localPosition = mImgPos;
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
        RecycleAllMonsHp();
        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
    }

    void PlayHpEffect()
    {
        // A running tween is not restarted, so rapid hits play one animation; HPAniEvent disables
        // both tweens when it ends.
        if (mUIBossHp[0].enabled)
            return;

        for (int i = 0, max = mUIBossHp.Count; i < max; i++)
        {
            mUIBossHp[i].enabled = true;
            mUIBossHp[i].ResetToBeginning();
            if (i == 0)
            {
                // The finish handler goes on the first tween only, so the reset happens once per
                // animation.
                mUIBossHp[i].AddOnFinished(HPAniEvent);
            }
        }
    }

    void HPAniEvent(UITweenerBase ui)
    {
        // Removing the handler keeps each later PlayHpEffect at exactly one handler.
        ui.RemoveAllOnFinished();
        ResetHpAni();
    }

    void RecycleAllMonsHp()
    {
        foreach (KeyValuePair<int, MonsHpLogic> kvp in mDicMonsHp)
        {
            GameSpawnManager.Instance.DespawnUI(kvp.Value.gameObject);
        }
        mDicMonsHp.Clear();
    }
    #endregion

    #region Core

    public void UpdateCreateMonsHp(int hpId, Transform target)
    {
    }

    public void UpdateBossHpInfo(BloodBase blood)
    {
        RefreshHpImg(blood.pCurHp, blood.pMaxHp);
    }

    /// <summary>
    /// Unknown ids are ignored. The bar shows cur divided by max HP, and only exactly zero HP
    /// despawns the bar and drops its id.
    /// </summary>
    public void UpdateRecycleMonsHp(int hpId, BloodBase blood)
    {
        if (!mDicMonsHp.ContainsKey(hpId))
        {
            return;
        }
        float temp = (float)blood.pCurHp / (float)blood.pMaxHp;
        mDicMonsHp[hpId].SetHpUI(temp);
        if (blood.pCurHp == 0)
        {
            mDicMonsHp[hpId].Hide();
            GameSpawnManager.Instance.DespawnUI(mDicMonsHp[hpId].gameObject);

            mDicMonsHp.Remove(hpId);
        }
    }
    #endregion
}
