/*
 * Builds a horizontally scrolling purchase panel with one RCHomeItem per RCHomeData entry, and
 * adds a HomeManager component that shows the scene models already bought. When an item reports a
 * buy, OnItemBuy parses that entry's cost and checks it against RCPlayerData. If the check passes,
 * it stores the entry's score as buffer score, saves, rebuilds the models and staggers the new
 * parts' animations; if not, it opens a mini shop. A purchase runs as a chain of timers and tween
 * callbacks: DealyPlayBuyEft starts a burst and a flying score effect, the tween's finish calls
 * BufferEvent to count the score, and DealyReset ends the chain. mIsActiveUI blocks closing and
 * further buys until DealyReset runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 场景面板
/// </summary>
public class RCHomePanel : UIBoxBase
{
	/// <summary>
	/// Seconds that effects EUI_HomeP_01 and EUI_HomeP_03 stay active before HideEffect deactivates
	/// them.
	/// </summary>
	private const float mTime_EUI_HomeP_01 = 1.0f;
	private const float mTime_EUI_HomeP_03 = 1.2f;

	/// <summary>
	/// Minimum content width; SetScrollView never sets the content narrower than this, even with
	/// few items.
	/// </summary>
	private const float TOTALWIDTH = 720;

	//返回按钮
	private UIButton mBtnClose;

    //UIScoreInfo
    private UIScoreInfo mUIScoreInfo;

	//滚动控件
	private UnityEngine.UI.ScrollRect mScroll;

	//Grid实体
	private RectTransform mRectTransCont;

	//滚动内容容器
	private UnityEngine.UI.GridLayoutGroup mGrid;

	//复制基础
	private GameObject mObjOrigin;
	//item容器
	private List<RCHomeItem> mListHomeItem;

	//回调
	private System.Action<bool> mAction;

	/// <summary>
	/// Fetched in OnShow; OnItemBuy and BufferEvent read it, so they depend on the panel having
	/// been shown first.
	/// </summary>
	private RCPlayerData pd;

	/// <summary>
	/// Set true when a purchase starts its effect chain and reset by DealyReset or the next OnShow;
	/// while true, close clicks and buys are ignored.
	/// </summary>
	private bool mIsActiveUI;

	//特效父节点
	private Transform mTransEffect;

	//分数缓冲特效的偏移
	private Vector2 mOffsetEftBufPos = new Vector2(50, 0);
    
	/// <summary>
	/// Canvas-local target of the flying score effect: the score info's screen position moved 50
	/// units left, computed in OnShow.
	/// </summary>
	private Vector2 mPosScoreInfo;

	/// <summary>
	/// Captured in OnShow and passed to TransformUIPos for every screen-to-canvas conversion.
	/// </summary>
	private RectTransform mRTCanvas;

	private Camera mCamCanvas;

    private HomeManager mHomeManager;

    //金币钻石
    private UICoinDiamond mUICoinDiamond;

	/// <summary>
	/// Order matters: the template must be found before InitItem clones it, and SetScrollView runs
	/// after InitItem because it sizes the content from its child count.
	/// </summary>
	protected override void OnCreate()
	{
		//关闭
		mBtnClose = GetElement<UIButton>("BtnClose");
		mBtnClose.OnBindEventClick(OnButtonClick);
        //分数
        mUIScoreInfo = GetElement<UIScoreInfo>("UIScoreInfo");
		//滑动
		mScroll = this.transform.FindChild("ScrollView").GetComponent<UnityEngine.UI.ScrollRect>();
		//内容容器
		mRectTransCont = this.transform.FindChild("ScrollView/Viewport/Content").GetComponent<RectTransform>();
		//Grid
		mGrid = mRectTransCont.GetComponent<UnityEngine.UI.GridLayoutGroup>();
		//原生Item
		mObjOrigin = mRectTransCont.FindChild("Item").gameObject;
		
		InitItem();

		SetScrollView();
		//特效父节点
		mTransEffect = this.transform.FindChild("Effect");
        //财富
        mUICoinDiamond = GetElement<UICoinDiamond>("UICoinDiamond");         
        //场景物件
        mHomeManager = gameObject.AddComponent<HomeManager>();
        // The HomeManager is added to this panel's own object, so it shares the panel's lifetime,
        // and it shows already purchased models right away.
        mHomeManager.Create();
        mHomeManager.ShowPurchasedModel();
	}

	/// <summary>
	/// 初始化item数添加
	/// </summary>
	private void InitItem()
	{
		// Hides the template so only the clones appear.
		mObjOrigin.SetActive(false);

		mListHomeItem = new List<RCHomeItem>();

		RCHomeItem tempItem= null;

		// One item per config key; list order follows key enumeration, which OnItemBuy relies on
		// when it refreshes the item after the bought one.
		List<int> idList = new List<int>(ConfigDataT<RCHomeData>.dataMap.Keys);
	
		for (int i = 0, count = idList.Count; i < count; i++)
		{
			// Each clone is named from its id, e.g. id 3 gives "item3".
			tempItem = AddElement<RCHomeItem>(mObjOrigin, "item" + idList[i]);

			tempItem.InitItem(idList[i]);

			tempItem.OnItemBuy = OnItemBuy;
			tempItem.OnItemShow = OnItemShow;
			tempItem.Show();

			mListHomeItem.Add(tempItem);
		}
	}

	/// <summary>
	/// 设置滚动条
	/// </summary>
	private void SetScrollView()
	{
		float cellSizeX = mGrid.cellSize.x;
		float spacingX = mGrid.spacing.x;
		//根据item数量进行适配
		Vector2 size = mRectTransCont.sizeDelta;
		// Uses one fewer than the content's child count; e.g. 8 children, cell 200 and spacing 20
		// give 7 × 220 = 1540, while a result under 720 is raised to 720.
		size.x = (mRectTransCont.childCount - 1) * (cellSizeX + spacingX);
		if (size.x < TOTALWIDTH)
			size.x = TOTALWIDTH;
		mRectTransCont.sizeDelta = size;
	}

	/// <summary>
	/// The callback is called once with true on the next hide and then cleared.
	/// </summary>
	public void SetAction(System.Action<bool> action)
	{
		mAction = action;
	}
	protected override void OnShow()
	{
		base.OnShow();        
		pd = RCPlayerData.Instance;
        mIsActiveUI = false;

        mRTCanvas = UIManager.Instance.pCanvase.GetComponent<RectTransform>();
        mCamCanvas = UIManager.Instance.pCanvase.worldCamera;

        //分数
		if(mUIScoreInfo != null)
		{
			mUIScoreInfo.Show();
            // The score info's world position goes to screen space through the UI camera, then to
            // canvas-local space through TransformUIPos.
            Vector2 value = UIManager.Instance.pUICamera.WorldToScreenPoint(mUIScoreInfo.transform.position);

			Vector2 offset = new Vector2(-50, 0);

			mPosScoreInfo = TransformUIPos(value, mRTCanvas, mCamCanvas) + offset;
		}
        //钻石金币
        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Show();
        }
        // Deactivates any effect left on by an earlier showing, for example one whose hide
        // coroutine was stopped in OnHide.
        ResetAllEffect();
	}

	private void ResetAllEffect()
	{
		for (int i = 0, count = mTransEffect.childCount; i < count; i++)
		{
			mTransEffect.GetChild(i).gameObject.SetActive(false);
		}
	}

	protected override void OnHide()
	{
		base.OnHide();
		// Cancels pending delayed effects and hides; if DealyReset is cancelled, mIsActiveUI stays
		// true until the next OnShow.
		StopAllCoroutines();

		if(mUIScoreInfo != null)
		{
			mUIScoreInfo.Hide();
		}

        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Hide();
        }
		if (mAction != null)
		{
			// Cleared after the call, so each callback set through SetAction fires only once.
			mAction(true);
			mAction = null;
		}

        SEHGameData.Instance.IsClickMainPanelBtn = false;
	}

	protected override void OnButtonClick(GameObject go)
	{
        if (mIsActiveUI)
            return;
        
        if (go == mBtnClose.gameObject)
        {
            Hide();
            return;
        }
    }

    private void OnItemShow(int id)
    {
        if (!ConfigDataT<RCHomeData>.dataMap.ContainsKey(id))
        {
            return;
        }
        if (mHomeManager == null)
        {
            return;
        }
    }

    /// <summary>
    /// 购买升级
    /// </summary>
    /// <param name="id">Identifier.</param>
	public void OnItemBuy(int id)
    {        
        if (mIsActiveUI)
            return;
        if (!ConfigDataT<RCHomeData>.dataMap.ContainsKey(id))
        {
            return;
        }
        if (mHomeManager == null)
        {
            return;
        }
        // The cost is "prop*count", e.g. "1*50" means 50 of prop 1; int.Parse throws on
        // non-numeric parts, and a cost with no '*' makes str[1] throw.
        string[] str = ConfigDataT<RCHomeData>.dataMap[id].pCost.Split('*');
		int propId = int.Parse(str[0]);
		int num = int.Parse(str[1]);
		
		if(pd.IsPropEnough(propId, num))
		{
			// Overwrites rather than adds; BufferEvent later adds the current tool's score on top
			// of it.
			pd.pBufferScore = ConfigDataT<RCHomeData>.dataMap[id].pScore;

			pd.Save ();
			mUICoinDiamond.UpdatePlayerInfo(pd);

            mHomeManager.HideAllModel();
            // All models are hidden and then the purchased set is shown again, so the just-bought
            // parts appear before DealyShowEachPart hides and animates them.
            mHomeManager.ShowPurchasedModel(true);

            //处理逻辑
            StartCoroutine(DealyShowEachPart(id));

            // Only a matching item starts the effect chain and locks the UI; the item after it is
            // refreshed too, so its purchase state follows this purchase.
            for (int i = 0, count = mListHomeItem.Count; i < count; i++)
            {
                if (mListHomeItem[i].pId == id)
                {
                    mListHomeItem[i].RefreshUI();
    				mIsActiveUI = true;

                    StartCoroutine(DealyPlayBuyEft(mListHomeItem[i].transform));
                    //刷新下一下购买状态
                    if (i < count - 1)
                    {
                        mListHomeItem[i + 1].RefreshUI();
                    }

                    break;
                }
            }

            SingletonNoMono<RCUILogic>.Instance.GetRoleManager().PlayVictoryAni();

		}
		else
		{
			RCMiniShopPanel ui = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMiniShopPanel>(null);
			if (ui != null)
			{
                ui.SetGoodType(propId == 20004);
				ui.Show();
			}
		}
    }

    /// <summary>
    /// Hides all of the entry's new parts first, then plays each part's animation and effect 0.5 s
    /// apart; e.g. 3 parts start at 0, 0.5 and 1.0 s.
    /// </summary>
    IEnumerator DealyShowEachPart(int id)
    {
        List<string> tempProp = ConfigDataT<RCHomeData>.dataMap[id].pNewAdd;

        //首先隐藏相关小部件
        foreach (string item in tempProp)
        {
            mHomeManager.HideSpecificModel(item);
        }

        //然后逐一进行运作
        foreach (string item in tempProp)
        {
            //大部件托落到地上
            mHomeManager.ShowModelSelfAni(item);
            //大部件托落到地上溅起尘土
            mHomeManager.ShowModelSelfEft(item);

            yield return new WaitForSeconds(0.5f);
        }

    }
	/// <summary>
	/// The 0.5 s wait lets the purchase animations start before the burst and the flying score
	/// appear at the item.
	/// </summary>
	IEnumerator DealyPlayBuyEft(Transform item)
	{
		yield return new WaitForSeconds(0.5f);
		//加特效
		PlayEffect("EUI_HomeP_01", item);
		//加分数缓冲
		PlayEffect("EUI_HomeP_02", item);
	}

	/// <summary>
	/// 播放特效
	/// </summary>
	/// <param name="name"></param>
	/// <param name="arg"></param>
	public void PlayEffect(string name, object arg = null)
	{
		// Names not in the switch are ignored; for 01 and 03, arg must be a Transform, or the cast
		// gives null and reading its position throws.
		GameObject go = null;
		switch (name)
		{
		case "EUI_HomeP_02":

			go = mTransEffect.FindChild(name).gameObject;

			// Turning the effect off and on again restarts it even if it is already active; 02 has
			// no timer and is hidden by BufferEvent when its tween ends.
			go.SetActive(false);
			go.SetActive(true);

			//display Score
			DisplayScore(go, arg as Transform);

			break;
		case "EUI_HomeP_01":
			go = mTransEffect.FindChild(name).gameObject;

			Vector2 value = UIManager.Instance.pUICamera.WorldToScreenPoint((arg as Transform).position);

			// Places the effect over the target by converting its screen point into the canvas's
			// local space.
			go.transform.localPosition = TransformUIPos(value, mRTCanvas, mCamCanvas);

			go.SetActive(false);
			go.SetActive(true);
			HideEffect(name, mTime_EUI_HomeP_01);
			break;
		case "EUI_HomeP_03":
			go = mTransEffect.FindChild(name).gameObject;

			Vector2 value2 = UIManager.Instance.pUICamera.WorldToScreenPoint((arg as Transform).position);

			go.transform.localPosition = TransformUIPos(value2, mRTCanvas, mCamCanvas);

			go.SetActive(false);
			go.SetActive(true);
			HideEffect(name, mTime_EUI_HomeP_03);
			break;
		}
	}

	public void HideEffect(string name, float hideTime)
	{
		// Does nothing while the panel is hidden, so no hide coroutine outlives a hidden panel.
		if (!pIsShow)
		{
			return;
		}
		if (mTransEffect == null)
		{
			return;
		}
		StartCoroutine(DealyHideEffect(name, hideTime));
	}

	IEnumerator DealyHideEffect(string name, float hideTime)
	{
		yield return new WaitForSeconds(hideTime);
		GameObject go = null;
		switch (name)
		{
		case "EUI_HomeP_02":
			break;
		case "EUI_HomeP_01":
			break;
		case "EUI_HomeP_03":
			break;
		// Only the three known effect names are deactivated after the wait; any other name ends
		// the coroutine with no effect.
		default:
			yield break;
		}
		go = mTransEffect.FindChild(name).gameObject;
		go.SetActive(false);
	}

	/// <summary>
	/// Tweens the effect from the item's canvas position plus (50, 0) to mPosScoreInfo, adding the
	/// tween component on first use.
	/// </summary>
	private void DisplayScore(GameObject effect, Transform origin)
	{
		if (mUIScoreInfo == null)
		{
			return;
		}

		Vector2 value = UIManager.Instance.pUICamera.WorldToScreenPoint(origin.position);

		Vector2 valueAim = TransformUIPos(value, mRTCanvas, mCamCanvas) + mOffsetEftBufPos;

		UGUI.UITweenPosition tweenPosition = effect.GetComponent<UGUI.UITweenPosition>();

		if (tweenPosition == null)
		{
			tweenPosition = effect.AddComponent<UGUI.UITweenPosition>();
		}

		tweenPosition.from = valueAim;

		tweenPosition.to = mPosScoreInfo;

		// BufferEvent removes all finish handlers when it runs, so repeated purchases do not stack
		// this handler.
		tweenPosition.AddOnFinished(BufferEvent);

		tweenPosition.enabled = true;

		tweenPosition.ResetToBeginning();

	}

	private Vector2 TransformUIPos(Vector2 value, RectTransform canvasRT, Camera canvasCamera)
	{
		Vector2 tempPos = Vector2.zero;

		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRT, value, canvasCamera, out tempPos);

		return tempPos;
	}

	//缓冲进度条事件
	private void BufferEvent(UGUI.UITweenerBase ui)
	{
		// Runs when the score effect reaches the score info.
		ui.RemoveAllOnFinished();

		HideEffect("EUI_HomeP_02", 0);

		PlayEffect("EUI_HomeP_03", mUIScoreInfo.transform);

		if(mUIScoreInfo != null)
		{
			mUIScoreInfo.UniqueEffect(true);

			// The counted amount is buffer score plus the current tool's score, e.g. 100 + 20 =
			// 120; when counting ends, DealyReset unlocks the panel.
			mUIScoreInfo.ScoreCount(pd.pBufferScore + ConfigDataT<RCToolData>.dataMap[SEHGameData.Instance.Toolid].Score, (bool flag) => {
				StartCoroutine(DealyReset());
			});
		}
	}

	IEnumerator DealyReset()
	{
		// Waits 0.6 s after the count before buys and closing are allowed again.
		yield return new WaitForSeconds(0.6f);
        mIsActiveUI = false;
        //引导
        if (mGuideAction != null)
        {
            mGuideAction(true);
            mGuideAction = null;
        }
	}

    /// <summary>
    /// One-shot guide callback called with true when a purchase chain finishes, then cleared.
    /// </summary>
    System.Action<bool> mGuideAction;
    public void SetGuideAction(System.Action<bool> action)
    {
        mGuideAction = action;
    }
}
