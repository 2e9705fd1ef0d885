/*
 * Runs the seven-day sign-in screen. OnCreate adds a SignDay to each of seven existing day nodes
 * and binds them to the first seven keys of ConfigDataT<RCSignData>.dataMap. Each OnShow rebuilds
 * seven SignPropItem rows from a template and plays the "Content" entry tween. Signing with
 * mBtnSign needs RCPlayerData.CheckSignDate() to be true; it stores the time, raises pSignCount,
 * advances achievement 4, and 0.4 s later grants that day's getItem rewards. GetSignIndex maps the
 * running count onto config day 1–14, and DisplayGift closes the panel either at once or after
 * RCUISignTip closes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using UGUI;

public class RCSignPanel : UIBoxBase
{
    /// <summary>
    /// Inactive template that initPropList copies for each of the seven reward rows.
    /// </summary>
    private GameObject propItem;
    private List<SignDay> mSignDayList = new List<SignDay>();
    private List<SignPropItem> signPropList = new List<SignPropItem>();
    private UIImage advertisement;

    private UIButton mBtnSign;
    private UIButton mBtnClose;
    /// <summary>
    /// Invoked once with true when the panel hides, then cleared.
    /// </summary>
    private System.Action<bool> mAction;
    private RCUISignTip mRCUISignTip;
    private RCPlayerData pd;

    /// <summary>
    /// Parallel lists: index i holds the entry and exit tweeners taken from the same node by
    /// CommondAddUIGroup.
    /// </summary>
    private List<UITweenerBase> mInUIPosList;
    private List<UITweenerBase> mOutUIPosList;

    /// <summary>
    /// One day cell in the fixed grid. It shows the reward art, the amount, the day label and a
    /// "had" mark once pSignCount reaches its config day.
    /// </summary>
    class SignDay : UIElement
    {
        private const string SIGNPATH = "Image/RCat/RCSignPanel/{0}";
        private UIImage mBG;
        public UIImage mHadImg;
        private UIImage mDayImg;
        private UIImage mProp;
        private UIText mNumTxt;
        private UIButton mBtnLiqu;

        private int mDayId;
        public int pDayId
        {
            get { return mDayId; }
        }

        /// <summary>
        /// Looks up the child elements and then refreshes. RefreshUI needs this to have run first,
        /// because it uses these fields.
        /// </summary>
        public void SetParam(int day)
        {
            mNumTxt = GetElement<UIText>("Num");
            mHadImg = GetElement<UIImage>("Had");
            mDayImg = GetElement<UIImage>("Day/Image");
            mProp = GetElement<UIImage>("Prop");
            mDayId = day;
            RefreshUI();
        }

        public void RefreshUI(bool isPlayAni = false)
        {
            string num = ConfigDataT<RCSignData>.dataMap[mDayId].propNum;
            // An empty propNum in the config hides the amount; otherwise it shows as "+num".
            if (num != string.Empty)
            {
                mNumTxt.Show();
                mNumTxt.SetText("+" + num);
            }
            else
            {
                mNumTxt.Hide();
            }

            
            mProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SIGNPATH, ConfigDataT<RCSignData>.dataMap[mDayId].artId)));
            
            var pd = RCPlayerData.Instance;
            int signCount = 0;

            signCount = pd.pSignCount;
  

            // A day counts as signed when pSignCount >= mDayId, so a count of 3 marks days 1–3.
            if (signCount >= mDayId)
            {
                // The scale tween is switched off first. With isPlayAni it restarts from the
                // beginning; without it the mark is set straight to full scale.
                UITweenScale mHadImgUITween = mHadImg.GetComponent<UITweenScale>();
                mHadImgUITween.enabled = false;
                mHadImg.Show();
                if (isPlayAni)
                {
                    mHadImgUITween.enabled = true;
                    mHadImgUITween.ResetToBeginning();
                }
                else
                {
                    mHadImg.transform.localScale = Vector3.one;
                }
            }
            else
                mHadImg.Hide();

            mDayImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SIGNPATH, ConfigDataT<RCSignData>.dataMap[mDayId].dayName)));
        }
    }
    /// <summary>
    /// The tween lists must exist before CommondAddUIGroup fills them. InitProp runs last to bind
    /// the day cells.
    /// </summary>
    protected override void OnCreate()
    {
        propItem = transform.FindChild("Content/PropList/prop/Viewport/Props/Prop1").gameObject;
		propItem.gameObject.SetActive(false);
        advertisement = GetElement<UIImage>("Image");

        mBtnSign = GetElement<UIButton>("Content/BtnSign");
        mBtnSign.OnBindEventClick(OnButtonClick);
        mBtnClose = GetElement<UIButton>("Content/BG/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        mRCUISignTip = GetElement<RCUISignTip>("RCUISignTip");

        mInUIPosList = new List<UITweenerBase>();
        mOutUIPosList = new List<UITweenerBase>();

        CommondAddUIGroup("Content");

        InitProp();
    }

    /// <summary>
    /// 提取UI效果组件
    /// </summary>
    /// <param name="node"></param>
    private void CommondAddUIGroup(string node)
    {
        // The node must carry at least two UITweenerBase components. The first is stored as the
        // entry effect and the second as the exit effect.
        UITweenerBase[] tween;
        tween = transform.FindChild(node).GetComponents<UITweenerBase>();
        mInUIPosList.Add(tween[0]);
        mOutUIPosList.Add(tween[1]);
    }

    /// <summary>
    /// Turns off each paired exit tween so it cannot compete with the restarted entry tween.
    /// </summary>
    public void InUIEffect()
    {
        for (int i = 0, count = mInUIPosList.Count; i < count; ++i)
        {
            mInUIPosList[i].enabled = true;
            mOutUIPosList[i].enabled = false;
            mInUIPosList[i].ResetToBeginning();
        }
    }

    public void OutUIEffect()
    {
        for (int i = 0, count = mOutUIPosList.Count; i < count; ++i)
        {
            mOutUIPosList[i].enabled = true;
            mOutUIPosList[i].ResetToBeginning();
        }
    }

    /// <summary>
    /// 每日签到礼包列表，每次加载面板时清空以刷新列表
    /// </summary>
    private void initPropList()
    {
        // Clearing only empties the list. AddElement creates seven new rows, Item1 to Item7, each
        // time the panel is shown.
        signPropList.Clear();
        SignPropItem propItemObj = null;
        for (int i = 1, count = 7; i <= count; ++i)
        {
            propItemObj = this.AddElement<SignPropItem>(propItem, string.Format("Item{0}", i));
            propItemObj.InitItem(i);
            propItemObj.Show();
            signPropList.Add(propItemObj);
        }
    }
    /// <summary>
    /// Uses the first seven children of the Props node, in hierarchy order, as the day cells.
    /// </summary>
    private void InitProp()
    {
		mSignDayList = new List<SignDay>();
        Transform mSignItem = transform.FindChild("Content/PropBg/prop/Viewport/Props");
        SignDay signDay = null;
        for (int index = 0, count = 7; index < count; ++index)
        {
            GameObject day = mSignItem.GetChild(index).gameObject;
            signDay = day.AddComponent<SignDay>();
            mSignDayList.Add(signDay);
        }

        int i = 0;
        // Days are bound in the dictionary's enumeration order. Keys beyond the seventh are
        // skipped.
        foreach (var key in ConfigDataT<RCSignData>.dataMap.Keys)
        {
            if (i < mSignDayList.Count)
            {
                mSignDayList[i].SetParam(key);
                ++i;
            }
        }
    }

    public void SetAction(System.Action<bool> action)
    {
        mAction = action;
    }

    /// <summary>
    /// The pd field is first assigned here. OnButtonClick and GetSignIndex read it, so they rely on
    /// OnShow having run.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("SignPanel", "0", "0");
        ResetSign();

        pd = RCPlayerData.Instance;
        mBtnClose.Show();
        // In every branch the sign button ends hidden once pSignCount reaches 7. If signing is not
        // allowed it is hidden at any count, and otherwise it keeps its current visibility.
        if (!IsCanSign())
        {
            mBtnSign.Hide();
            if (pd.pSignCount >= 7)
            {
                mBtnSign.Hide();
                mBtnClose.Show();
            }
        }
        else
        {
            if (pd.pSignCount >= 7)
            {
                mBtnSign.Hide();
                mBtnClose.Show();
            }
            else
            {
            }
        }
        if (mRCUISignTip != null)
        {
            mRCUISignTip.Hide();
        }


        InUIEffect();
        initPropList();


    }

    /// <summary>
    /// Clearing mAction after the call means a later hide does not invoke it again.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
        SEHGameData.Instance.IsClickMainPanelBtn = false;
    }

    /// <summary>
    /// Rebinds the cells to days 1..n by position, not by config key.
    /// </summary>
    private void RefreshUI()
    {
        for (int index = 0, count = mSignDayList.Count; index < count; ++index)
            mSignDayList[index].SetParam(index + 1);
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnSign.gameObject && IsCanSign())
        {
            // The date and count are updated first, so GetSignIndex below already points at the
            // day just signed.
            pd.pPreSignDate = System.DateTime.Now.ToString();
            pd.pSignCount++;
            AchieveBase mBase = pd.GetAchieveBase(4);
				
				// Achievement rank is read before and after raising progress. Only a rank increase
				// is queued in ActivityOnlineCtl.
				int curRank = mBase.GetCurRank();
				//设置任务进度
				mBase.pAchieveProcess++;
                pd.SetAchieveBase(mBase);
				
				int curRank1 = mBase.GetCurRank();
				//检测时候完成了任务
				if(curRank1 > curRank)
				{
						MonoSingleton<ActivityOnlineCtl>.Instance.AddDataInTempList(mBase.pAchieveType, curRank1);
				}
            StartCoroutine(Dealy(pd));
            // An index up to 7 refreshes cell index-1, and 8–14 refreshes cell index-8. For
            // example, count 10 gives index 10 and refreshes cell 2, and count 21 gives index 14
            // and cell 6.
            if (GetSignIndex() <= 7)
                mSignDayList[GetSignIndex() - 1].RefreshUI(true);
            else
                mSignDayList[GetSignIndex() - 8].RefreshUI(true);
            mBtnSign.Hide();
        }
    }

    /// <summary>
    /// 领取签到礼包
    /// </summary>
    /// <returns></returns>
    IEnumerator Dealy(RCPlayerData pd)
    {
        // Rewards are granted 0.4 s after the click, using pSignCount as it stands at that moment.
        yield return new WaitForSeconds(0.4f);
        Dictionary<int, int> itemDic = ConfigDataT<RCSignData>.dataMap[GetSignIndex()].getItem;
		List<int> listCB = new List<int>();
        foreach (var item in itemDic)
        {
            pd.AddAll(item.Key, item.Value);
			listCB.Add(item.Key);
        }
        SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
        // If the first reward key is a prop, the general reward panel opens and its callback runs
        // DisplayGift(). Otherwise RCGetRolePanel receives all reward keys, and the first key is
        // used as the role id.
        if (pd.IsPropInfo(pd.FirstKey(itemDic)))
        {
            ShowRCGetPanel _dl = new ShowRCGetPanel();
            _dl.Init(itemDic, string.Empty, "hdjl",null,(flag) =>
            {
                DisplayGift();
            });
        }
        else
        {
            RCGetRolePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetRolePanel>();
			if(listCB.Count != 0)
            {
				int roleId = listCB[0];
                SEHGameData.Instance.shopid = 34;
                panel.setparam(0, listCB, null, (flag) =>
                {
                    DisplayGift(roleId);
                });
                if (panel != null)
                {
                    panel.Show();
                }
            }
        }
    }

    /// <summary>
    /// A non-zero org becomes the in-game model and is activated on the main panel if that panel is
    /// showing. The panel then hides, at once when the day's pTip is 0, or when RCUISignTip is
    /// hidden.
    /// </summary>
    private void DisplayGift(int org = 0)
    {
        if (org != 0)
        {
            RCPlayerData.Instance.pInGameModelName = org;
            RCMainPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
            if (panel != null && panel.pIsShow)
            {
                panel.pRoleManager.ActiveModel(org.ToString());
            }
        }
        if (ConfigDataT<RCSignData>.dataMap[GetSignIndex()].pTip != 0)
        {
            if (mRCUISignTip != null)
            {
                mRCUISignTip.SetAction((flag2) =>
                {
                    Hide();
                });
                mRCUISignTip.Show();
            }
        }
        else
            Hide();
    }

    /// <summary>
    /// 计算是否已经签到过
    /// </summary>
    /// <returns></returns>
    public bool IsCanSign()
    {
        return RCPlayerData.Instance.CheckSignDate();
    }

    /// <summary>
    /// 重置签到数据
    /// </summary>
    private void ResetSign()
    {
        // Removes every "had" mark when the count is a multiple of 7, including 0, so a new cycle
        // starts blank.
        var pd = RCPlayerData.Instance;
            if (pd.pSignCount % 7 == 0)
            {
                for (int index = 0; index < mSignDayList.Count; ++index)
                    mSignDayList[index].mHadImg.Hide();
        }
    }

    /// <summary>
    /// Counts up to 14 are returned unchanged. Above 14, the day cycles through 8–14: count 16
    /// gives 16 % 7 + 7 = 9, and count 21 gives 14.
    /// </summary>
    private int GetSignIndex()
    {
        int signIndex;
        if (pd.pSignCount > 14)
        {
            signIndex = pd.pSignCount % 7;
            if (signIndex == 0)
                signIndex = 14;
            else
                signIndex = pd.pSignCount % 7 + 7;
        }
        else
            signIndex = pd.pSignCount;

        return signIndex;
    }
}
