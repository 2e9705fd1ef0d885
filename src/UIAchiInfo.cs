/*
 * Fills an achievement detail panel for one achievement type. It builds one row per rank, cloned
 * from a hidden template and sized to its sub-tasks, plus one SingleAchiItem per sub-task showing
 * target, progress bar, reward and claim button. Sub-task items are numbered across all rows, and
 * that running index is the id used for the config lists taskTargetCount and getItem and for
 * mSingleAchiItemList. A claim goes from the item's delegate to OnAchiGet, which marks it in
 * player data, grants the reward, saves and redraws that item. After showing, the view scrolls to
 * the first claimable item; hiding clears the items and calls the optional callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAchiInfo : UIElement
{
	/// <summary>
	/// One sub-task entry: InitItem stores its type, running id and rank, and RefreshUI redraws it
	/// from config and player data.
	/// </summary>
	class SingleAchiItem : UIElement
	{
		private UIButton mBtnGet;
		private UIImage mHadImg;
		private UIImage mPropImg;
		private UIImage mPointImg;
		private UIImage mFillImg;
		private GameObject mSlider;
		private UIText mDetail;
		private UIText mAward;
		private UIText mProcess;

		private int mAchiType = 0;
		private int mId = 0;
		private int mRank = 0;
		/// <summary>
		/// Invoked on a claim-button click with the achievement type and the running sub-task
		/// index.
		/// </summary>
		public VoidDelegate AchiGet;

		/// <summary>
		/// Set by RefreshUI when the sub-task is unclaimed and progress has reached the target; the
		/// panel uses it to pick the scroll target.
		/// </summary>
		private bool mCanGetAward = false;
		/// <summary>
		/// Set when the progress bar reaches full, whether claimed or not; the panel counts these
		/// for its progress text.
		/// </summary>
		private bool mComplete = false;

		private RectMask2D mMask2D;
		private ScrollRect mScrollRect;

		private int mOrderLayer;

        public int pRank { get { return mRank; } }
		public bool pCanGetAward { get { return mCanGetAward; } }
		public bool pComplete { get { return mComplete; } }

		protected override void OnCreate()
		{
			mBtnGet = GetElement<UIButton>("BtnGet");
			mBtnGet.OnBindEventClick(ButtonClick);
			mHadImg = GetElement<UIImage>("HadImg");
			mPropImg = GetElement<UIImage>("BtnGet/Prop");

			mPointImg = GetElement<UIImage>("Detail/Point");
			mFillImg = GetElement<UIImage>("Slider/FillBg/Fill");
			mSlider = transform.FindChild("Slider").gameObject;
			mDetail = GetElement<UIText>("Detail");
			mAward = GetElement<UIText>("BtnGet/Award");
			mProcess = GetElement<UIText>("Slider/Text");
		}

		protected override void OnShow()
		{
			base.OnShow();
		}

		protected override void OnHide()
		{
			base.OnHide();
			if (mScrollRect != null)
			{
				mScrollRect.onValueChanged.RemoveAllListeners();
			}
		}

		/// <summary>
		/// Must be called before InitItem, because the first RefreshUI adds the effect mask with
		/// these values, and later calls reuse that mask without setting it up again.
		/// </summary>
		public void GetClipComponent(ScrollRect scroll, RectMask2D mask, int orderLayer)
		{
			mScrollRect = scroll;
			mMask2D = mask;
			mOrderLayer = orderLayer;
		}

		public void InitItem(int achiType, int id, int rank)
		{
			mAchiType = achiType;
			mId = id;
			mRank = rank;
			RefreshUI();
		}

		public void RefreshUI()
		{
			RCPlayerData rcd = RCPlayerData.Instance;

			//description
			mDetail.SetText(string.Format(ConfigDataT<RCAchieveData>.dataMap[mAchiType].content,
				ConfigDataT<RCAchieveData>.dataMap[mAchiType].taskTargetCount[mId]));
			//point
			string curPointImgName = "A_1p";
			// Rank 1 gives A_2p and rank 2 gives A_3p; rank 0 or any other value keeps A_1p. PATH
			// here is the outer class's format string.
			switch (mRank)
			{
				case 1: curPointImgName = "A_2p";
					break;
				case 2: curPointImgName = "A_3p";
					break;
				default:
					break;
			}
			mPointImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, curPointImgName)));

			//award
			var awardPropId = ConfigDataT<RCAchieveData>.dataMap[mAchiType].getItem[mId].Split(':');
			// The reward entry has the form itemId:count; the count is shown as text and the item
			// id picks the prop sprite.
			mAward.SetText(awardPropId[1]);
			mPropImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(
				"Image/RCat/RCGetPanel/{0}",
				awardPropId[0])));

			AchieveBase ab = rcd.GetAchieveBase(mAchiType);

			int maxP = ConfigDataT<RCAchieveData>.dataMap[mAchiType].taskTargetCount[mId];
			int curP = ab.pAchieveProcess;
			mProcess.SetText(curP + "/" + maxP);

			// Progress as a fraction, for example 3 of 5 gives 0.6; at or past the target it is 1
			// or more, which marks the item complete.
			mFillImg.image.fillAmount = (float) curP/maxP;
			
					if (mFillImg.image.fillAmount >= 1f)
					{
						mComplete = true;
					}

			// A claimed sub-task hides its button and effect. An unclaimed one keeps the button
			// disabled with no effect until progress reaches the target. It then becomes the
			// enabled claim button, shown with its effect on.
			if (ab.GetStatue(mId))
			{
				mBtnGet.Hide();
				DisplayEffect(false);
				
			}
			else
			{
				mSlider.gameObject.SetActive(true);
				mBtnGet.enabled = false;
				mHadImg.Hide();
				DisplayEffect(false);
						
				if (curP >= maxP)
				{
					mBtnGet.enabled = true;
					mBtnGet.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "lq")));

					mCanGetAward = true;
					mBtnGet.Show();
					DisplayEffect();
				}
			}
		}

		private void DisplayEffect(bool value = true)
		{
			// The effect is the first child under the button's Effect node. An EffectMask is added
			// to it once and set up with the clip components, then its listener and active state
			// follow the flag.
			var effect = mBtnGet.transform.FindChild("Effect").GetChild(0).gameObject;
			if (effect != null)
			{
				EffectMask em = effect.GetComponent<EffectMask>();

				if (em == null)
				{
					em = effect.AddComponent<EffectMask>();
					em.Init(mMask2D, mScrollRect, mOrderLayer);
				}

				if (value)
				{
					em.SetListener();
				}
				else
				{
					em.ReleaseListener();
				}

				effect.SetActive(value);
			}
		}

		private void ButtonClick(GameObject go)
		{
			if (AchiGet != null)
			{
				AchiGet(mAchiType, mId);
			}
		}

		public delegate void VoidDelegate(int achiType, int id);
	}

	private UIImage mIconImg;
	private UIImage mNameImg;
	private UIImage mBestImg;
	private UIButton mBtnClose;
	private UIText mProcess;
	private UIText mBestTxt;
	/// <summary>
	/// Completed sub-task count and total sub-task count for the progress text; both are reset in
	/// InitItem before SetSingleAchi fills them.
	/// </summary>
	private int curProOfAchiType = 0;
	private int totalProOfAchiType = 0;

	private const float mOffsetEmpity = 0f;
	private List<UnityEngine.UI.LayoutElement> mLayoutList = new List<UnityEngine.UI.LayoutElement>();
	private GameObject mOriginObj;
	/// <summary>
	/// Height per sub-task; a row's preferred height is its sub-task count times this.
	/// </summary>
	private const float HEIGHT = 100f;

	private RectTransform mViewTrans;
	private UnityEngine.UI.ScrollRect mScroll;
	private UnityEngine.UI.RectMask2D mMask2D;
	
	private int mAchiType;
	private List<SingleAchiItem> mSingleAchiItemList;

	private Action<bool> mAction;
	private const string PATH = "Image/RCat/RCAchievelPanel/{0}";
	private int mOrderIndex;
	protected override void OnCreate()
	{
		mIconImg = GetElement<UIImage>("Icon");
		mNameImg = GetElement<UIImage>("Name");
		mBestImg = GetElement<UIImage>("Best");
		mBtnClose = GetElement<UIButton>("BtnClose");
		mBtnClose.OnBindEventClick(ButtonClick);
		mProcess = GetElement<UIText>("Process/Text");
		mBestTxt = GetElement<UIText>("Best/Text");

		mScroll = transform.FindChild("Scroll").GetComponent<UnityEngine.UI.ScrollRect>();
		mMask2D = mScroll.transform.FindChild("View").GetComponent<UnityEngine.UI.RectMask2D>();
		mOriginObj = transform.FindChild("Scroll/View/Content/Rank").gameObject;
		mOriginObj.SetActive(false);
		mViewTrans = transform.FindChild("Scroll/View/Content").GetComponent<RectTransform>();
	}

	public void SetOrderLayer(int orderLayer)
	{
		mOrderIndex = orderLayer;
	}

	/// <summary>
	/// Sets up the panel for one achievement type. The steps run in this order because
	/// SetViewHeight reads the row heights that SetItem sets, and SetSingleAchi fills
	/// curProOfAchiType before the progress text is written.
	/// </summary>
	public void InitItem(int id, Action<bool> action = null)
	{
		mAchiType = id;
		mAction = action;

		var rank = RCPlayerData.Instance.GetAchieveBase(mAchiType).GetCurRank();
		string rankStr = "F";
		// Current rank 0, 1 and 2 pick icon suffix A, B and C; any other value keeps F.
		switch (rank)
		{
			case 0:
				rankStr = "A";
				break;
			case 1:
				rankStr = "B";
				break;
			case 2:
				rankStr = "C";
				break;
			default:
				break;
		}

		mIconImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCAchieveData>.dataMap[mAchiType].iconImg + rankStr)));
		mNameImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RCAchieveData>.dataMap[mAchiType].title)));

		curProOfAchiType = 0;
		totalProOfAchiType = 0;
		ResetListElement();
		SetItem();
		SetViewHeight();
		SetSingleAchi();

		mProcess.SetText(" " + curProOfAchiType + " / " + totalProOfAchiType);

		mBestImg.Hide();
		// Type 5 also shows the player's best distance.
		if (mAchiType == 5)
		{
			//长度
			mBestTxt.SetText(" " + RCPlayerData.Instance.pBestDistance + " 米");
		}
	}

	private void ResetListElement()
	{
		// Hides every pooled row; SetItem re-enables only the rows this type needs, so rows beyond
		// its count stay hidden.
		for (int i = 0, length = mLayoutList.Count; i < length; ++i)
		{
			mLayoutList[i].gameObject.SetActive(false);
		}
	}

	private void SetItem()
	{
        GameObject tempObj = null;

        for (int i = 0, lengthi = ConfigDataT<RCAchieveData>.dataMap[mAchiType].subTaskCount.Count; i < lengthi; ++i)
        {
            // A row is cloned only when the pool is short; an existing row is reactivated and
            // resized instead.
            if (i >= mLayoutList.Count)
            {
                tempObj = GameObject.Instantiate<GameObject>(mOriginObj);
                tempObj.transform.SetParent(mOriginObj.transform.parent);
                tempObj.transform.localPosition = Vector3.zero;
                tempObj.transform.localScale = Vector3.one;
                tempObj.transform.localRotation = Quaternion.identity;


                tempObj.SetActive(true);
                if (tempObj != null)
                {
                    // Example: a rank with 3 sub-tasks gets 0 + 3 × 100 = 300.
                    tempObj.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight = mOffsetEmpity +
                                                                                           ConfigDataT<RCAchieveData>.dataMap
                                                                                               [mAchiType].subTaskCount[i] *
                                                                                           HEIGHT;
                    mLayoutList.Add(tempObj.GetComponent<UnityEngine.UI.LayoutElement>());

                    string iconImgName = "A_1db";
                    tempObj.name = "Rank0";

                    // Rows 1 and 2 get their own name and rank icon; row 0 and any row past 2 keep
                    // Rank0 and A_1db.
                    switch (i)
                    {
                        case 1:
                            iconImgName = "A_2db";
                            tempObj.name = "Rank1";
                            break;
                        case 2:
                            iconImgName = "A_3db";
                            tempObj.name = "Rank2";
                            break;
                        default:
                            break;
                    }

                    tempObj.transform.FindChild("ImgRank").GetComponent<UnityEngine.UI.Image>().overrideSprite =
                        ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, iconImgName));
                }
            }
            else
            {
                mLayoutList[i].gameObject.SetActive(true);
                mLayoutList[i].preferredHeight = mOffsetEmpity + ConfigDataT<RCAchieveData>.dataMap[mAchiType].subTaskCount[i]*HEIGHT;
            }
        }
	}

    private void SetViewHeight()
    {
        float finalHeight = 0;

        // GetComponentsInChildren without arguments skips inactive objects, so hidden pooled rows
        // are left out; every active LayoutElement under the content counts, nested ones included.
        var temp = mViewTrans.GetComponentsInChildren<LayoutElement>();
        for (int i = 0, length = temp.Length; i < length; ++i)
        {
            // Example: two active rows of 300 and 200 with a top padding of 10 add up to 310 + 210
            // = 520, and the extra padding below makes the content 530 tall.
            finalHeight += temp[i].preferredHeight + mViewTrans.GetComponent<VerticalLayoutGroup>().padding.top;
        }

        var viewDelta = mViewTrans.sizeDelta;
        viewDelta.y = finalHeight + mViewTrans.GetComponent<VerticalLayoutGroup>().padding.top;
        mViewTrans.sizeDelta = viewDelta;
    }

    private void SetSingleAchi()
    {
        // A new list on each call, so items from an earlier InitItem are not kept here.
        mSingleAchiItemList = new List<SingleAchiItem>();

        int mActiveIndex = 0;
        SingleAchiItem mTempItem = null;
        for (int i = 0, lengthI = ConfigDataT<RCAchieveData>.dataMap[mAchiType].subTaskCount.Count; i < lengthI; ++i)
        {
            var mTempObj = mLayoutList[i].transform.FindChild("Grid/Item").gameObject;

            // The row's Grid/Item object is hidden; each sub-task element is added from it under
            // the name Item plus the running index.
            mTempObj.SetActive(false);
            for (int j = 0, lengthJ = ConfigDataT<RCAchieveData>.dataMap[mAchiType].subTaskCount[i]; j < lengthJ; ++j)
            {
                mTempItem = AddElement<SingleAchiItem>(mTempObj, "Item" + mActiveIndex);
                mTempItem.GetClipComponent(mScroll, mMask2D, mOrderIndex);
                // mActiveIndex runs across rows: with rows of 3 and 2 sub-tasks, the second row's
                // items get ids 3 and 4, and the row index i is passed as the rank.
                mTempItem.InitItem(mAchiType, mActiveIndex, i);
                mTempItem.AchiGet = OnAchiGet;
                mTempItem.Show();

                if (mTempItem.pComplete)
                {
                    curProOfAchiType++;
                }

                if (mTempItem != null)
                {
                    mSingleAchiItemList.Add(mTempItem);
                }
                mActiveIndex++;
            }
        }

        // The total is the number of sub-tasks across all ranks.
        totalProOfAchiType = mActiveIndex;
    }

    private void MoveGetAwardPos()
    {
        // Stays 0 when no item is claimable or when the first claimable one is in rank 0; both
        // cases scroll to the top.
        int mChild = 0;
        for (int i = 0, length = mSingleAchiItemList.Count; i < length; ++i)
        {
            if (mSingleAchiItemList[i].pCanGetAward)
            {
                // Moves the claimable item to the front of its row's grid.
                mSingleAchiItemList[i].transform.SetAsFirstSibling();

                mChild = mSingleAchiItemList[i].pRank;
                break;
            }
        }

        if (mChild == 0)
        {
            mScroll.verticalNormalizedPosition = 1f;
        }
        else
        {
            
            // Scrolls using the vertical offset of that rank's row divided by the content height.
            mScroll.verticalNormalizedPosition = Mathf.Abs(mLayoutList[mChild].GetComponent<RectTransform>().anchoredPosition.y)/mViewTrans.sizeDelta.y;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        StartCoroutine(DealySetLayoutPos());
    }

    IEnumerator DealySetLayoutPos()
    {
        // Row positions are read only after the next fixed update, once the layout built in
        // InitItem has had time to apply.
        yield return new WaitForFixedUpdate();

        MoveGetAwardPos();
    }

    protected override void OnHide()
    {
        if (mSingleAchiItemList != null)
        {
            foreach (var singleAchiItem in mSingleAchiItemList)
            {
                singleAchiItem.Hide();
            }

            mSingleAchiItemList.Clear();
        }

        RemoveDynamicElements(true, 1);
        if (mAction != null)
        {
            // Tells the opener the panel has closed, always passing true.
            mAction(true);
        }
    }

	private void ButtonClick(GameObject go)
	{
		if (go == mBtnClose.gameObject)
		{
			Hide();
		}
	}

	private void OnAchiGet(int achiType, int id)
	{

		RCPlayerData rcd = RCPlayerData.Instance;

		AchieveBase ab = rcd.GetAchieveBase(achiType);
		// Marks the sub-task claimed and writes the record back before the reward is granted.
		ab.SetStatue(id);
		rcd.SetAchieveBase(ab);

		Dictionary<int, int> getHash = new Dictionary<int, int>();
		string currentGet = ConfigDataT<RCAchieveData>.dataMap[achiType].getItem[id];
		// A malformed getItem entry makes int.Parse throw before Save is called.
		getHash.Add(int.Parse(currentGet.Split(':')[0]), int.Parse(currentGet.Split(':')[1]));

		foreach (var kv in getHash)
		{
			rcd.AddAll(kv.Key, kv.Value);
		}

		rcd.Save();

		ShowRCGetPanel rcp = new ShowRCGetPanel();
		rcp.Init(getHash, string.Empty, "hdjl", null, flag =>
		{
			if (mSingleAchiItemList.Count > 0)
			{
				// id is the running index, which matches the item's position in
				// mSingleAchiItemList.
				mSingleAchiItemList[id].RefreshUI();
			}
		});
	}
}
