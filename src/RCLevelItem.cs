/*
 * A level-select cell: InitItem stores the id, clears effects and the head, and RefreshUI picks
 * the unlocked, locked or current-max sprite from RCLevelData and player progress, showing stars
 * only for unlocked levels. A click records the selected level. It forwards the id to OnLevelClick
 * only when newGetLevelUnLock allows it; otherwise, for levels 5, 10, 15 and 20 with too few
 * stars, it opens the unlock panel. The head is shown or hidden by switching between two
 * UITweenScale components, together with the current-level effect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡item
/// </summary>
public class RCLevelItem : UIElement
{
	//关卡按钮
	private UIImage mImgLevel;
    
    //关卡头像
	private UIImage mImgHead;

	/// <summary>
	/// Looked up with the same empty path as mImgLevel, so the button and the image sit on the
	/// item's root.
	/// </summary>
	private UIButton mBtnLevel;

	public delegate void LevelDelegate(int id);
	/// <summary>
	/// Clicks do nothing unless this delegate is assigned.
	/// </summary>
	public LevelDelegate OnLevelClick;
    
    private int mId;
    public int pId
    {
        get
        {
            return mId;
        }
    }

    private bool mIsUnLock;

    private bool mIsSelect = false;
    public bool pIsSelect { get { return mIsSelect; } }

    private UGUI.UITweenScale mUIShowImgHead;
    public UGUI.UITweenScale pUIShowImgHead
    {
        get { return mUIShowImgHead; }
    }
    private UGUI.UITweenScale mUIHideImgHead;
    public UGUI.UITweenScale pUIHideImgHead
    {
        get { return mUIHideImgHead; }
    }

	//星级父节点
	private GameObject mObjStarParent;
	//所有星级图片
	private List<UIImage> mListImgStar;

    private RCPlayerData pd = RCPlayerData.Instance;

	/// <summary>
	/// Filled as out values by GetLevelUnLock on every RefreshUI.
	/// </summary>
	public int rank;
	public int tempTrial;

	private UIText mTxtUnlock;
	private UIText mTxtlock;

	private Transform mTransEffect;

    protected override void OnCreate()
    {
		mImgLevel = GetElement<UIImage>(string.Empty);
		mImgHead = GetElement<UIImage>("ImgHead");
		mBtnLevel = GetElement<UIButton>(string.Empty);

		mBtnLevel.OnBindEventClick(ButtonClick);

		//显示头像方法
		mUIShowImgHead = mImgHead.transform.GetComponents<UGUI.UITweenScale>()[1];
		mUIHideImgHead = mImgHead.transform.GetComponents<UGUI.UITweenScale>()[0];

		mObjStarParent = base.transform.FindChild("Stars").gameObject;

		mListImgStar = new List<UIImage>();
		for (int i = 0, count = mObjStarParent.transform.childCount; i < count; i++)
		{
			// Stars are read by path "Stars/1/Image", "Stars/2/Image" and so on, one for each
			// child of Stars.
			UIImage tempStar = GetElement<UIImage>("Stars/" + (i + 1) + "/Image");

			mListImgStar.Add(tempStar);
		}
		
		mTxtUnlock = GetElement<UIText>("TxtUnlock");
		mTxtlock = GetElement<UIText>("Txtlock");

		mTransEffect = base.transform.FindChild("Effect");

    }

	/// <summary>
	/// Shows the first num stars and hides the rest; e.g. num 2 with 3 stars shows 0 and 1 and
	/// hides 2, and num 0 or less hides all.
	/// </summary>
	private void SetStarImg(int num)
	{
		for (int i = 0, count = mListImgStar.Count; i < count; i++)
		{
			if (num - 1 >= i)
			{
				mListImgStar[i].Show();
			}
			else
			{
				mListImgStar[i].Hide();
			}
		}

	}

	private void ResetAllEffect()
    {
        for (int i = 0, count = mTransEffect.childCount; i < count; i++)
        {
            mTransEffect.GetChild(i).gameObject.SetActive(false);
        }
    }

	public void ShowHideCurEft(bool isShow = true)
	{
		if (isShow)
		{
			PlayEffect("EUI_LvlP_06"); 
		}
		else
		{
			HideEffect("EUI_LvlP_06");
		}
	}

    public void InitItem(int id)
    {
        //初始化状态
        ResetAllEffect();
        // Also hides EUI_LvlP_06 through ShowHideCurEft, so a reused cell starts unselected.
        DisplayImgHead(false);
		mIsSelect = false;
        mId = id;

		mTxtUnlock.SetText(id.ToString());
		mTxtlock.SetText(id.ToString());

        RefreshUI();
    }

    /// <summary>
    /// 显示头像
    /// </summary>
    public void DisplayImgHead(bool active = true)
	{
		ShowHideCurEft(active);
		if (active)
		{
			mImgHead.Show();

            // Scale is reset to one before the show tween restarts, so a half-finished hide does
            // not carry over.
            mImgHead.transform.localScale = Vector3.one;

			mUIShowImgHead.enabled = true;

		    mUIShowImgHead.ResetToBeginning();

			mUIHideImgHead.enabled = false;
		}
		else
		{
			mUIShowImgHead.enabled = false;
			mUIHideImgHead.enabled = true;
			mUIHideImgHead.ResetToBeginning();
			mImgHead.Hide();
		}
        mUIHideImgHead.enabled = false;

		// The selected state simply mirrors whether the head is shown.
		mIsSelect = active;
	}

    public void RefreshUI()
	{ 
		mTxtUnlock.Show();
		mTxtlock.Show();

		mIsUnLock = pd.GetLevelUnLock(mId, out rank, out tempTrial);
        
        // A level counts as unlocked if either the saved progress or newGetLevelUnLock says so;
        // the star count is then read from LevelStar by level id.
        if (mIsUnLock || pd.newGetLevelUnLock(mId))
        {
            mImgLevel.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCLevelPanel/{0}",ConfigDataT<RCLevelData>.dataMap[mId].pUnLockImg)));
			SetStarImg(pd.LevelStar[mId]);
			mObjStarParent.SetActive(true);

			mTxtlock.Hide();
			mTxtUnlock.Show();
		}
		else
		{
            mImgLevel.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCLevelPanel/{0}",ConfigDataT<RCLevelData>.dataMap[mId].pLockImg)));
            mObjStarParent.SetActive(false);

			mTxtlock.Show();
			mTxtUnlock.Hide();
		}
        
		// The highest unlocked level swaps in its own sprite over the one chosen above, keeping
		// the star and text state.
		int tempUnLockId = pd.GetMaxUnLockLevel();

		if (mId == tempUnLockId)
		{
			mImgLevel.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCLevelPanel/{0}",ConfigDataT<RCLevelData>.dataMap[mId].pCurMaxImg)));
		}

    }

	private void ButtonClick(GameObject go)
	{
		if (OnLevelClick != null)
		{
			// The selection is stored before any check, even when the click is not forwarded.
			RCPlayerData.Instance.pCurSelectLevel = mId;
            //新手引导使用,只对1-5开放待解锁点击
            if (RCPlayerData.Instance.newGetLevelUnLock(mId))
            {
				OnLevelClick(mId);
			}
		    else if(   (pd.pCurSelectLevel == 5 && pd.StarNum < 8)
              || (pd.pCurSelectLevel == 10 && pd.StarNum < 20)
              || (pd.pCurSelectLevel == 15 && pd.StarNum < 30)
              || (pd.pCurSelectLevel == 20 && pd.StarNum < 47)
            )
            {
                RCUnLockLevelPanel ui = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCUnLockLevelPanel>(null);

                if (ui != null)
                {
                    ui.Show();
                }
            }
		}

    }

	/// <summary>
	/// Redraws an unlocked level through newGetLevelUnLock; the text choice also uses mIsUnLock as
	/// set by the last RefreshUI.
	/// </summary>
	public void jiesuo()
	{
		if (RCPlayerData.Instance.newGetLevelUnLock(mId)){//新手引导
			mImgLevel.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCLevelPanel/{0}",ConfigDataT<RCLevelData>.dataMap[mId].pUnLockImg)));
			SetStarImg(RCPlayerData.Instance.LevelStar[mId]);
			mObjStarParent.SetActive(true);
		}
		if (mIsUnLock || pd.newGetLevelUnLock(mId))
		{
			mTxtlock.Hide();
			mTxtUnlock.Show();
		}
		else
		{
			mTxtlock.Show();
			mTxtUnlock.Hide();
		}
	}

    /// <summary>
    /// 强制显示当前关卡特效
    /// </summary>
    /// <param name="go">Go.</param>
    private void ConfirmEvent(GameObject go)
	{
        ShowHideCurEft(true);
	}

	/// <summary>
	/// Only the two named effects are handled; turning one off and on again restarts it.
	/// </summary>
	public void PlayEffect(string name)
	{
		switch (name)
		{
            case "EUI_LvlP_06":
            case "EUI_LvlP_02":
			GameObject bufferGO = mTransEffect.FindChild(name).gameObject;

			if(bufferGO != null )
			{
				bufferGO.SetActive(false);
				bufferGO.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Deactivates one of the same two effects and ignores any other name.
	/// </summary>
	public void HideEffect(string name)
	{
		switch (name)
		{
             case "EUI_LvlP_06":
            case "EUI_LvlP_02":

            GameObject bufferGO = mTransEffect.FindChild(name).gameObject;

            if(bufferGO != null )
            {
                bufferGO.SetActive(false);
            }

			break;
		}
	}
}
