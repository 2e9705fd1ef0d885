/*
 * Builds the achievement panel: one AchieveItem per RCAchieveData row, cloned from a hidden
 * template into a two-column grid whose height and background strips are sized from the row count.
 * Each item reads the player's achievement progress to pick a rank icon and to flag claimable
 * targets. Clicking an item opens the shared detail view, whose callback refreshes that item.
 * OnShow refreshes every item and restarts the panel's first tween. OnHide runs the one-shot
 * callback from SetAction and restores the main panel's title tip.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class RCAchiPanel : UIBoxBase
{
    private UIImage advertisement;
    private UIButton mBtnClose;

    private GameObject mOriginItem;   //成就实例化
    private RectTransform mContentTrans;
    private GridLayoutGroup mGrid;
    private List<AchieveItem> mAchiItemList;

    private UIAchiInfo mUIAchiInfo;  //成就大于详情
    private UIUpIconInfo mUIUpIconInfo;//图标升级详情
    private ScrollRect mScroll;

    private int mOrderLayer;
    private Action<bool> mAction;

    /// <summary>
    /// Tweeners found on the panel root after the items are built; OnShow replays the first one.
    /// </summary>
    UGUI.UITweenerBase[] tempGroupPosition;
    protected override void OnCreate()
    {
        advertisement = GetElement<UIImage>("Image");
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        mOriginItem = this.transform.FindChild("Achieve/Scroll/Common/Content/Item").gameObject;
        mOriginItem.SetActive(false);

        mContentTrans = this.transform.FindChild("Achieve/Scroll/Common/Content").GetComponent<RectTransform>();
        mGrid = mContentTrans.GetComponent<GridLayoutGroup>();

        mUIAchiInfo = GetElement<UIAchiInfo>("UIAchiInfo");
        mUIAchiInfo.Hide();
        mUIUpIconInfo = GetElement<UIUpIconInfo>("UIUpIconInfo");
        mUIUpIconInfo.Hide();

        mScroll = this.transform.FindChild("Achieve/Scroll").GetComponent<ScrollRect>();

        // The items must exist before SetViewContent runs, because it sizes the grid from their
        // count.
        InitItem();
        SetViewContent();

        tempGroupPosition = this.transform.GetComponents<UGUI.UITweenerBase>();
    }

    private void InitItem()
    {
        mAchiItemList = new List<AchieveItem>();
        AchieveItem mAchieveItem=null;
        // The loop index doubles as the achievement type, so RCAchieveData keys and mAchiItemList
        // positions both run from 0 to Count-1.
        for (int i = 0; i < ConfigDataT<RCAchieveData>.dataMap.Count; i++)
        {
            mAchieveItem = AddElement<AchieveItem>(mOriginItem, "Achieve" + i);
            mAchieveItem.InitItem(i);
            mAchieveItem.ItemClick = OpenAchiInfo;
            mAchieveItem.Show();

            if (mAchieveItem != null)
            {
                mAchiItemList.Add(mAchieveItem);
            }
        }
    }

    private void SetViewContent()
    {
        Vector2 tempVector=mContentTrans.sizeDelta;
        // Two items per row, rounded up: 5 items give row 2.5 and showRow 3, while 4 items give
        // exactly 2.
        float row=mAchiItemList.Count / 2f;
        int showRow = row % 1f > 0 ? (int)row + 1 : (int)row;
        float findValue = 60;
        // Height is the rows plus the gaps between them, the top padding and 60 extra. With 3 rows
        // that is 3 cell heights, 2 spacings, padding.top and 60.
        tempVector.y = showRow * mGrid.cellSize.y + (showRow - 1) * mGrid.spacing.y + mGrid.padding.top + findValue;
        mContentTrans.sizeDelta = tempVector;
        // The scroll's Common node, and in SetBGContent the background node, get the same size so
        // they line up with the item grid.
        this.transform.FindChild("Achieve/Scroll/Common").GetComponent<RectTransform>().sizeDelta = tempVector;
        SetBGContent(tempVector, showRow);
    }

    private void SetBGContent(Vector2 size,int row)
    {
        //这里是由于需要变更BGContent的size
        this.transform.FindChild("Achieve/Scroll/Common/BGContent").GetComponent<RectTransform>().sizeDelta = size;
        //这个节点没有GridLayout组件，用来批量生成背景
        GameObject testObj = this.transform.FindChild("Achieve/Scroll/Common/BGContent/GameObject").gameObject;
        testObj.SetActive(false);

        // Clones one background strip per row next to the hidden template.
        for (int i=0,imax= row; i <imax; i++) {
            GameObject tempObj= Instantiate(testObj,testObj.transform.parent);
            tempObj.SetActive(true);
        }

    }
    public bool CanShowMainTag()
    {
        bool canshow = false;
        // Stops at the first item with a claimable target, so items after it are not refreshed on
        // that call.
        for (int i = 0; i < mAchiItemList.Count; i++)
        {
            //在MainPanel界面需要显示组件的时候也刷新了一下
            mAchiItemList[i].RefreshTagImg();
            if (mAchiItemList[i].pIsTagShow)
            {
                canshow = true;
                break;
            }
        }
        return canshow;
    }
    public void SetAction(Action<bool> action)
    {
        mAction = action;
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Saved so the detail view opened later can be ordered relative to this panel's canvas.
        mOrderLayer = GetComponent<Canvas>().sortingOrder;
        for (int i = 0; i < mAchiItemList.Count; i++)
        {
            mAchiItemList[i].RefreshUI();
        }

        // When ActivityOnlineCtl reports pending icon upgrades, the upgrade view opens with a
        // sound.
        if (MonoSingleton<ActivityOnlineCtl>.Instance.ListACount > 0)
        {
            mUIUpIconInfo.Show();
            SEHAudioManager.Instance.PlayAudio("achieve");
            mUIUpIconInfo.SetData();

        }

        tempGroupPosition[0].enabled = true;
        tempGroupPosition[0].ResetToBeginning();
    }
    protected override void OnHide()
    {
        base.OnHide();
        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }

        RCMainPanel mRCMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>() as RCMainPanel;
        if (mRCMainPanel != null && mRCMainPanel.pIsShow)
        {
            mRCMainPanel.pUITitleTipInfo.Show();
        }

        SEHGameData.Instance.IsClickMainPanelBtn = false;
    }
    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    private void OpenAchiInfo(int achiType)
    {
        mUIAchiInfo.SetOrderLayer(mOrderLayer);
        // achiType is also the list index, so the callback refreshes the item that was clicked.
        mUIAchiInfo.InitItem(achiType, (bool flag) =>
        {
            mAchiItemList[achiType].RefreshUI();
        });
        mUIAchiInfo.Show();
    }

    /// <summary>
    /// One achievement cell. mAchiType selects its RCAchieveData row and its player AchieveBase.
    /// </summary>
    private class AchieveItem : UIElement
    {
        public delegate void VoidDeletage(int id);
        private UIButton mBtnClick;

        private UIImage mTagImg;  //未完成目标指示  
        private UIImage mName;    //名字

        public VoidDeletage ItemClick;
        private const string PATH = "Image/RCat/RCAchievelPanel/{0}";

        private bool mIsTagShow;
        public bool pIsTagShow
        {
            get
            {
                return mIsTagShow;
            }
        }
        private AchieveBase mAchibase;
        private int mAchiType;
        protected override void OnCreate()
        {
            mBtnClick = GetElement<UIButton>("BtnClick");
            mBtnClick.OnBindEventClick(ButtonClick);

            mName = GetElement<UIImage>("Name");

            mTagImg = GetElement<UIImage>("Tag");
        }

        public void InitItem(int achiType)
        { 
            mAchiType = achiType;
            RefreshUI();
        }
        public void RefreshUI()
        {
            mName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCAchieveData>.dataMap[mAchiType].name)));
            // RefreshTagImg is what assigns mAchibase, so it must run before GetCurRank. If the
            // two were swapped, the first refresh would read an unset field.
            RefreshTagImg();
            int achieveRank = mAchibase.GetCurRank();
            string typeStr = "F";
            // Rank 0, 1 and 2 map to the suffixes A, B and C; any other rank keeps F. The suffix
            // is appended to the row's iconImg to name the button sprite.
            switch (achieveRank)
            {
                case 0:
                    typeStr = "A";
                    break;
                case 1:
                    typeStr = "B";
                    break;
                case 2:
                    typeStr = "C";
                    break;
            }
            mBtnClick.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCAchieveData>.dataMap[mAchiType].iconImg + typeStr)));
        }
        //需要显示主页面组件的时候也主动刷新
        public void RefreshTagImg()
        {
            RCPlayerData mPlayerData = RCPlayerData.Instance;
            mAchibase = mPlayerData.GetAchieveBase(mAchiType);
            mTagImg.Hide();
            mIsTagShow = false;
            Dictionary<int, int> tempDict = ConfigDataT<RCAchieveData>.dataMap[mAchiType].taskTargetCount;
            // Target indices are read as 0 to Count-1. A tag shows for the first target that is
            // not yet marked done while progress already meets its count. With targets of 10 and
            // 50, progress of 30 and target 0 unmarked, the tag shows. With target 0 marked, 30 is
            // below 50 and the tag stays hidden.
            for (int i = 0, imax = tempDict.Count; i < imax; i++)
            {
                if (!mAchibase.GetStatue(i) && mAchibase.pAchieveProcess >= tempDict[i])
                {
                    mTagImg.Show();
                    mIsTagShow = true;
                    break;
                }
            }
        }

        private void ButtonClick(GameObject go)
        {
            if (ItemClick != null)
            {
                ItemClick(mAchiType);
            }
        }
    }
}
