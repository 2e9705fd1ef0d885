using System;
using UnityEngine;

/// <summary>
/// 升级界面里一个道具的详情: 等级, 效果时间, 升级花费; 升级按钮够钱就扣钱升一级并存档,
/// 然后回调 SetAction 给的方法
/// </summary>
public class UpgradeInfo : UIElement
{
    private UIButton mBtnClose;
    private UIButton mBtnUp;
    private UIText mLevel;
    private UIText mTime;
    private UIText mCost;

    private int mId;
    private UpgradeBase mUpBase;
    private Action<bool> mAction;

    protected override void OnCreate()
    {
        // Both buttons share one handler, which tells them apart by gameObject.
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnUp = GetElement<UIButton>("BtnUp");
        mBtnUp.OnBindEventClick(OnButtonClick);
        mLevel = GetElement<UIText>("Level");
        mTime = GetElement<UIText>("Time");
        mCost = GetElement<UIText>("Cost");
    }

    public void InitItem(int id)
    {
        mId = id;
        RefreshUI();
    }

    public void SetAction(Action<bool> action)
    {
        mAction = action;
    }

    private void RefreshUI()
    {
        // Fetched again on each refresh, so it reflects the stored level after an upgrade.
        mUpBase = RCPlayerData.Instance.GetUpgradeBase(mId);
        mLevel.SetText(mUpBase.pCurLevel.ToString());
        mTime.SetText(mUpBase.GetEffectTime().ToString());
        // 满级后不再显示花费和升级按钮
        if (mUpBase.pCurLevel < mUpBase.GetMaxLevel())
        {
            mCost.SetText(mUpBase.GetUpCost().ToString());
            mBtnUp.Show();
        }
        else
        {
            mCost.SetText(string.Empty);
            mBtnUp.Hide();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnUp.gameObject)
        {
            RCPlayerData pd = RCPlayerData.Instance;
            // Checked again here, so a click at max level does nothing.
            if (mUpBase.pCurLevel < mUpBase.GetMaxLevel() && pd.IsPropEnough(mUpBase.GetCostType(), mUpBase.GetUpCost()))
            {
                // Stored as "id|level", so id 3 at level 1 becomes "3|2". FindProp must return
                // this id's index in the list.
                pd.pListUpgradeProp[pd.FindProp(pd.pListUpgradeProp, mId)] = mId + "|" + (mUpBase.pCurLevel + 1);
                // The change is saved before RefreshUI, which reads the upgrade back from player
                // data.
                pd.Save();
                RefreshUI();
                if (mAction != null)
                {
                    // Only ever called with true, and only after a successful upgrade.
                    mAction(true);
                }
            }
        }
    }
}
