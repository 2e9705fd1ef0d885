/*
 * Builds an upgrade screen with one item per entry in the player's upgrade-prop list, cloned from
 * a hidden template and laid out two per row. Clicking an item opens a detail view, and closing
 * that view refreshes every item. Each item rereads its level and cost from the player data on
 * refresh, and shows a sign when it is below max level and the player holds enough of the cost
 * item. Showing the panel registers it for player-info notifications and restarts the first
 * tweener. Hiding it unregisters the panel, fires the one-shot callback and shows the main panel's
 * title tip again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

//升级主界面
public class UpgradePanel : UIBoxBase, IUpdateInfo
{
    private UIImage advertisement;
    private UIButton mBtnClose;
    private GameObject mOriginObj;
    private List<UpgradeItem> mUpgradeList;
    private RectTransform mPropContent;
    private GridLayoutGroup mGrid;

    private UpgradeInfo mUpgradeInfo;
    private Action<bool> mAction;
    public UICoinDiamond mUICoinDiamond;

    private RCPlayerData Pd = RCPlayerData.Instance;

    private UGUI.UITweenerBase[] tempGroupPosition;

    protected override void OnCreate()
    {
        advertisement = this.GetElement<UIImage>("Image1");
        mBtnClose = this.GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        // The template is deactivated and AddElement clones it for every item, so it must be found
        // before InitProp runs.
        mOriginObj = transform.FindChild("Content/Constructor/PropContent/Prop").gameObject;
        mOriginObj.SetActive(false);
        mPropContent = transform.FindChild("Content/Constructor/PropContent").GetComponent<RectTransform>();
        mGrid = mPropContent.GetComponent<GridLayoutGroup>();

        mUpgradeInfo = this.GetElement<UpgradeInfo>("UpgradeInfo");
        mUICoinDiamond = this.GetElement<UICoinDiamond>("UICoinDiamond");
        InitProp();
        // SetViewSize counts mUpgradeList, so it has to run after InitProp has filled the list.
        SetViewSize();
        // OnShow uses element 0, so the panel needs at least one tweener component.
        tempGroupPosition = transform.GetComponents<UGUI.UITweenerBase>();
	}

    private void InitProp()
    {

        if (mUpgradeList == null)
        {
            mUpgradeList = new List<UpgradeItem>();
        }

        else
        {
            mUpgradeList.Clear();
        }


        RCPlayerData pd = RCPlayerData.Instance;

        for (int i = 0; i < pd.pListUpgradeProp.Count; i++)
        {
            // The id is the first '|'-separated field of the entry, and int.Parse throws if that
            // field is not an integer.
            int id = int.Parse(pd.pListUpgradeProp[i].Split('|')[0]);
            UpgradeItem goItem = null;
            goItem = AddElement<UpgradeItem>(mOriginObj, string.Format("Prop{0}", id));

            // If AddElement returns null, that entry is skipped and does not count toward the
            // content height.
            if (goItem != null)
            {
                goItem.InitItem(id);
                goItem.OnClick = OnPropUpgrade;
                goItem.Show();
                mUpgradeList.Add(goItem);
            }
        }
    }

    private void SetViewSize()
    {
        Vector2 vector = mPropContent.sizeDelta;

        float remainder = mUpgradeList.Count % 2;
        // This rounds the row count up for two items per row: 5 items give 5 % 2 = 1, so 2 + 1 = 3
        // rows, while 4 items give 2 rows.
        int row = remainder > 0 ? (int)(mUpgradeList.Count / 2.0f) + 1 : (int)(mUpgradeList.Count / 2.0f);

        // For example, 3 rows with a cell height of 100, spacing 10 and top padding 5 give
        // 3*(100+20) + 5 + 10*2 = 385. With no items there are 0 rows, so the spacing term turns
        // negative.
        vector.y = row * (mGrid.cellSize.y + 20) + mGrid.padding.top + mGrid.spacing.y * (row - 1);
        mPropContent.sizeDelta = vector;
    }

    /// <summary>
    /// 是否显示红色感叹号
    /// </summary>
    public bool CanShowMainTag()
    {
        bool flag = false;

        // The loop stops at the first item that shows the sign, so the tags of later items are not
        // refreshed in that call.
        for (int i = 0, max = mUpgradeList.Count; i < max; i++)
        {
            mUpgradeList[i].RefreshTagImg();
            if (mUpgradeList[i].pIsTagShow)
            { flag = true; break; }
        }

        return flag;
    }

    public void SetAction(Action<bool> action)
    {
        mAction = action;
    }

    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);

        //预设隐藏
        mUpgradeInfo.Hide();
        mUICoinDiamond.Hide();

        for (int i = 0, max = mUpgradeList.Count; i < max; i++)
        {
            mUpgradeList[i].RefreshUI();
        }

        tempGroupPosition[0].enabled = true;
        tempGroupPosition[0].ResetToBeginning();
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
        // The callback fires once with true and is then cleared, so a later hide does nothing
        // until SetAction is called again.
        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
        RCMainPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
        if (panel != null && panel.pIsShow)
        {
            panel.pUITitleTipInfo.Show();
        }
        SEHGameData.Instance.IsClickMainPanelBtn = false;
    }


    private void Update()
    {
        // This runs every frame, so the coin and diamond display follows the player data even
        // while the panel is idle.
        mUICoinDiamond.UpdatePlayerInfo(Pd);
    }

    //道具升级
    private void OnPropUpgrade(int id)
    {
        if (mUpgradeInfo != null)
        {
            mUpgradeInfo.Show();
            mUICoinDiamond.Show();
            mUpgradeInfo.InitItem(id);
            // Each open replaces the detail view's callback, so closing it always refreshes every
            // item's level and sign.
            mUpgradeInfo.SetAction((ac) =>
            {
                for (int i = 0; i < mUpgradeList.Count; i++)
                {
                    mUpgradeList[i].RefreshUI();
                }
            });
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    /// <summary>
    /// The panel receives this only while it is registered, between OnShow and OnHide. The pd
    /// argument is ignored because the items read the singleton themselves.
    /// </summary>
    public void UpdatePlayerInfo(RCPlayerData pd)
    {

        if (mUpgradeList != null)
        {
            for (int i = 0; i < mUpgradeList.Count; i++)
            {
                mUpgradeList[i].RefreshUI();
            }
        }
    }

    private class UpgradeItem : UIElement
    {
        private const string PATH = "Image/RCat/RCUpgradePanel/{0}";
        private UIButton mBtnClick;
        private UIImage Name;
        private UIImage mPorpImg;
        private UIImage mSign;
        private UIText mLevel;

        private int mId;
        public VoidDelegate OnClick;
        private UpgradeBase mUpBase;
        private RCPlayerData pd;
        private bool mIsTagShow;
        public bool pIsTagShow { get { return mIsTagShow; } }

        public delegate void VoidDelegate(int id);
        protected override void OnCreate()
        {
            mBtnClick = this.GetElement<UIButton>("BtnClick");
            mBtnClick.OnBindEventClick(ButtonClick);
            mPorpImg = this.GetElement<UIImage>("BtnClick");
            mSign = this.GetElement<UIImage>("Sign");
            Name = this.GetElement<UIImage>("Image");
            mLevel = this.GetElement<UIText>("LevelImg/Level");
        }

        public void InitItem(int id)
        {
            mId = id;
            RefreshUI();
        }

        //UI刷新
        public void RefreshUI()
        {
            // RefreshTagImg loads mUpBase, which the level text below reads, so it must come
            // first.
            RefreshTagImg();

            mLevel.SetText("等级：" + mUpBase.pCurLevel.ToString());
            mPorpImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCUpPropData>.dataMap[mId].icon)));
            Name.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCUpPropData>.dataMap[mId].title)));
        }



        public void RefreshTagImg()
        {
            pd = RCPlayerData.Instance;
            mUpBase = pd.GetUpgradeBase(mId);

            mSign.Hide();
            mIsTagShow = false;

            // The sign needs both conditions: the current level is below max, and the player holds
            // at least the upgrade cost of the cost item.
            if (mUpBase.pCurLevel < mUpBase.GetMaxLevel() && pd.GetPropNum(mUpBase.GetCostType()) >= mUpBase.GetUpCost())
            {
                mIsTagShow = true;
                mSign.Show();
            }
        }

        private void ButtonClick(GameObject go)
        {
            if (OnClick != null)
            {
                OnClick(mId);
            }
        }
    }
}
