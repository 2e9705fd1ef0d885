/*
 * Shows a gift package panel for one entry of the DLGiftData config table. Setdata picks the
 * entry, or a queue of entries; Controll_data sets the buy label, title, hint and background
 * sprites; OnShow pauses the game, fills five text fields and rebuilds one GiftItem row per
 * reward. For a gift that is not type 4, a buy click sets a flag, and Update turns it into
 * SureButtonClick either on the next frame or after the SystemCaller package delay. With spill 0
 * the items are granted directly; otherwise an order goes to PurchaseManager, and its success
 * callback hides the panel and grants the rewards through PaymentSuccess. Type-4 gifts hide the
 * close button, grant on click and step through any queued gifts. The file also holds a test panel
 * with one button per gift id and an empty gold-member panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements IPurchase so PurchaseManager can report order results, which it can only do between
/// OnShow's RegisterNotify and OnHide's UnRegisterNotify.
/// </summary>
public class RCGiftPanel : UIBoxBase,IPurchase
{
    /// <summary>
    /// Captured once when the panel is built; Update passes it to the coin/diamond display every
    /// frame.
    /// </summary>
    private RCPlayerData pd = RCPlayerData.Instance;
    private UICoinDiamond mUICoinDiamond;
    /// <summary>
    /// Sprite holder path formats; {0} takes either a sprite name or an id read from the gift's
    /// config row.
    /// </summary>
    private const string COMMONPATH = "Image/RCat/RCCommon/{0}";
    private const string GIFTPATH = "Image/RCat/RCGiftPanel/{0}";
    private const string SHOPPATH = "Image/RCat/RCShopPanel/{0}";
    
    private UIButton mBtnClose;
    private UIButton mBtnBuy;
    private UIImage mBtnHalf;
    private UIImage mBtnFull;
    
    private UIImage mBuyImg;
    private UIImage TitleImg;
    private UIImage BGPic;
    private UIImage Hin;

    private UIText mNum1;
    private UIText mNum2;
    private UIText mNum3;
    private UIText mNum4;
    private UIText mNum5;

    /// <summary>
    /// sureClick is set by a buy click and consumed by Update. buyTime counts seconds while it is
    /// set, and packageTime is the delay read in OnShow.
    /// </summary>
    private bool sureClick = false;
    private float buyTime;
    private float packageTime;
    /// <summary>
    /// Key into ConfigDataT&lt;DLGiftData&gt;.dataMap for the gift on screen; almost every method
    /// reads its config row through this.
    /// </summary>
    private int mGiftIndex;
    private GameObject GiftPropItem;
    /// <summary>
    /// Rows built by the last GiftItem() call, kept so the next rebuild can hide them first.
    /// </summary>
    private List<GiftItem> mGiftRows = new List<GiftItem>();
    /// <summary>
    /// Caller's callback from Setdata: called with false on close, and passed on to reward panels
    /// or called with true after a type-4 grant.
    /// </summary>
    private Action<bool> mAction;

    private RectTransform mRectTransBG;
    private RectTransform mRectTransTitle;
    private RectTransform mRectTransProp;
    private RectTransform mRectTransHint;
    private RectTransform mRectTransBuy;
    private RectTransform mRectTransClose;
    private RectTransform mRectTransHalf;
    private RectTransform mRectTransFull;

    private Vector3[] mPosBG = new Vector3[] { new Vector3(0f, 88f, 0f), new Vector3(0f, 88f, 0f) };
    private Vector3[] mPosTitle = new Vector3[] { new Vector3(0f, 61f, 0f), new Vector3(0f, -206f, 0f) };
    private Vector3[] mPosProp = new Vector3[] { new Vector3(4f, -262f, 0f), new Vector3(0f, 210f, 0f) };
    private Vector3[] mPosHint = new Vector3[] { new Vector3(-10f, -249f, 0f), new Vector3(-20f, -249f, 0f) };
    private Vector3[] mPosBuy = new Vector3[] { new Vector3(0f, -524f, 0f), new Vector3(0f, -436f, 0f) };
    private Vector3[] mPosClose = new Vector3[] { new Vector3(289f, 453f, 0f), new Vector3(289f, 453f, 0f) };
    private Vector4[] mAnchorClose = new Vector4[] { new Vector4(0.5f, 0.5f, 0.5f, 0.5f), new Vector4(1f, 1f, 1f, 1f) };
    private float[] mHeightHalf = new float[] { 990f, 1450f };
    private float[] mHeightFull = new float[] { 1288f, 1940f };

    /// <summary>
    /// Both buttons share OnButtonClick, which tells them apart by comparing the clicked
    /// GameObject.
    /// </summary>
    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("Content/Gift/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnBuy = GetElement<UIButton>("Content/Gift/Buy/BtnBuy");
        mBtnBuy.OnBindEventClick(OnButtonClick);
        mBtnHalf = GetElement<UIImage>("Content/Gift/Buy/BtnBuy/BtnHalf");
        mBtnFull = GetElement<UIImage>("Content/Gift/Buy/BtnBuy/BtnFull");
        mBuyImg = GetElement<UIImage>("Content/Gift/Buy/BtnBuy/BuyImg");
        mNum1 = GetElement<UIText>("Num1");
        mNum2 = GetElement<UIText>("Num2");
        mNum3 = GetElement<UIText>("Num3");
        mNum4 = GetElement<UIText>("Num4");
        mNum5 = GetElement<UIText>("Num5");
        mUICoinDiamond = GetElement<UICoinDiamond>("Content/Gift/UICoinDiamond");
       
        //信条
        GiftPropItem  = transform.FindChild("Content/Gift/PropList/propBg").gameObject;
        // The row template stays inactive; GiftItem() hands it to AddElement once per reward row.
        GiftPropItem.SetActive(false);
        TitleImg = GetElement<UIImage>("Content/Gift/Title/Image");
        Hin = GetElement<UIImage>("Content/Gift/Hint");
        BGPic = GetElement<UIImage>("Content/Gift/Bg");
    }

    protected override void OnShow()
    {
        base.OnShow();
        PurchaseManager.Instance.RegisterNotify(this);
        // Clears any pending buy and order guard from an earlier show, so a stale click cannot
        // fire an order on this one.
        sureClick = false;
        buyTime = 0;
        packageTime = SingletonNoMono<SystemCaller>.Instance.PackageDelayTime();
        
        mIsPay = false;

        // Pauses gameplay when shown over the game scene or while ActivityOnlineCtl reports a game
        // in progress; OnHide takes care of resuming.
        if (Application.loadedLevelName == "GameScreen" || MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame)
        {
            TimeManager.Instance.GamePause();
        }
        mNum1.SetText(MonoSingleton<ActivityOnlineCtl>.Instance.AddCharsFirst);
        mNum2.SetText(MonoSingleton<ActivityOnlineCtl>.Instance.AddCharsSecond);
        mNum3.SetText(MonoSingleton<ActivityOnlineCtl>.Instance.AddCharsThird);
        mNum4.SetText(MonoSingleton<ActivityOnlineCtl>.Instance.AddCharsFourth);
        mNum5.SetText(MonoSingleton<ActivityOnlineCtl>.Instance.AddCharsFifth);
        
        // Needs mGiftIndex already set by Setdata. Icons are rebuilt on every show; rows from
        // earlier shows are hidden first.
        GiftItem();
    }
    
    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        SEHGameData.Instance.ShowAdvertisemenPanel();
        
        sureClick = false;
        buyTime = 0;
        
        mIsPay = false;

        // While the reborn or pause panel is showing, the early returns skip not only GameResume
        // but also GameResumeSpecial and the IsClickMainPanelBtn reset below, leaving the game
        // paused for those panels.
        if (Application.loadedLevelName == "GameScreen")
        {
            //如果暂停或复活界面开启的时候，就不需要启动时间了
            if(GameStateManager.Instance.pCurrentGS.GetUIPage<RCRebornPanel>()!=null
                && GameStateManager.Instance.pCurrentGS.GetUIPage<RCRebornPanel>().pIsShow)
            {
                return;
            }
            if(GameStateManager.Instance.pCurrentGS.GetUIPage<RCPausePanel>()!=null
                && GameStateManager.Instance.pCurrentGS.GetUIPage<RCPausePanel>().pIsShow)
            {
                return;
            }
            
            TimeManager.Instance.GameResume();
        }
        // Sits outside the scene check, so it also runs when the panel was shown outside
        // GameScreen.
        TimeManager.Instance.GameResumeSpecial();

        SEHGameData.Instance.IsClickMainPanelBtn = false;
    }
    /// <summary>
    /// Entry point for a single gift id, which must be a key of dataMap. Type-4 gifts hide the
    /// close button and send no showshop event; all other types log it and keep close visible. Call
    /// this before Show, since OnShow reads mGiftIndex.
    /// </summary>
    public void Setdata(int index, Action<bool> _saction = null)
    {
        if (ConfigDataT<DLGiftData>.dataMap[index].type == 4)
        {
            mBtnClose.gameObject.SetActive(false);
        }
        else
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "Gift", ConfigDataT<DLGiftData>.dataMap[index].name);
            mBtnClose.gameObject.SetActive(true);
        }
        mAction = _saction;
        Controll_data(index);
    }
    private void Controll_data(int index)
    {
        mGiftIndex = index;
        // Buy_Function picks the buy label sprite. A value other than 0, 1 or 2 keeps the sprite
        // from the previous gift, and type-4 gifts replace it further down anyway.
        if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 0)
        {
            mBuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "ljlq")));
        }
        else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
        {
            mBuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "ljgm")));
        }
        else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 2)
        {
            mBuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "ljqg")));
        }

        // ScreenControl 0 hides both overlays, 1 shows only the half one and 2 only the full one.
        // Type-4 gifts skip this, so they keep the overlay state left by the previous gift.
        if (ConfigDataT<DLGiftData>.dataMap[mGiftIndex].type != 4)
        {
            if (SingletonNoMono<SystemCaller>.Instance.ScreenControl() == 0)
            {
                mBtnHalf.Hide();
                mBtnFull.Hide();
            }
            else if (SingletonNoMono<SystemCaller>.Instance.ScreenControl() == 1)
            {
                mBtnHalf.Show();
                mBtnFull.Hide();
            }
            else if (SingletonNoMono<SystemCaller>.Instance.ScreenControl() == 2)
            {
                mBtnHalf.Hide();
                mBtnFull.Show();
            }
        }

        if (SingletonNoMono<SystemCaller>.Instance.PublishMentGame() == 1)
        {
            if (SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function() == 1)
            {
            }
            else if (SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function() == 0)
            {
            }
            else if (SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function() == 2)
            {
            }
        }

        if (ConfigDataT<DLGiftData>.dataMap[mGiftIndex].type != 4)
        {
            if (SingletonNoMono<SystemCaller>.Instance.ShowTip_Function() == 0)
            {
            }
        }
        else
        {
            mBuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "ljlq")));
        }

        if (SingletonNoMono<SystemCaller>.Instance.PackageType() == 0)
        {

        }
        // Sprite names come from the config row, e.g. an artId of 5 loads Image/RCat/RCGiftPanel/5
        // for the title.
        TitleImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GIFTPATH, ConfigDataT<DLGiftData>.dataMap[mGiftIndex].artId)));
        Hin.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GIFTPATH, ConfigDataT<DLGiftData>.dataMap[mGiftIndex].costHintId)));
        BGPic.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GIFTPATH, ConfigDataT<DLGiftData>.dataMap[mGiftIndex].giftTitleId)));
    }
    protected override void OnButtonClick(GameObject go)
    {
    if (go == mBtnClose.gameObject)
    {
        // Close is logged with "2" and a buy with "1", both alongside the gift's config name.
        SingletonNoMono<SystemCaller>.Instance.OnEvent("3", ConfigDataT<DLGiftData>.dataMap[mGiftIndex].name, "2");


        Hide();
        // With PaymentForCancel equal to 1, closing also calls OrderItem with the cancel id for
        // gifts 212 and 216; other ids order nothing.
        if (SingletonNoMono<SystemCaller>.Instance.PaymentForCancel() == 1)
        {
            CancelButtonClick();
        }
        if (mAction != null)
        {
            mAction(false);
        }

        }
    else
    if (go == mBtnBuy.gameObject)
    {
        // A non-type-4 buy only raises the flag here; Update performs it, so the package delay can
        // apply.
        if (ConfigDataT<DLGiftData>.dataMap[mGiftIndex].type != 4)
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("3", ConfigDataT<DLGiftData>.dataMap[mGiftIndex].name, "1");
            sureClick = true;
            
        }
            
        else
        {
            // x_list holds gifts still queued by Setdata(List<int>). PaymentSuccess must run
            // before Setdata, because it grants the gift that mGiftIndex still names. Example: the
            // queue [213, 201] shows 213 and leaves [201]; this click grants 213, loads 201 and
            // rebuilds its rows without hiding. The next click finds the queue empty, hides the
            // panel and grants 201.
            if (x_list.Count > 0)
            {
                PaymentSuccess();
                Setdata(x_list, mAction);
                GiftItem();
            }
            else
            {
                Hide();
                PaymentSuccess();
            }
        }
            
        }
    }
    
    /// <summary>
    /// Counts unscaled time, so the delay is not affected by Time.timeScale. PackageType 1 waits
    /// until buyTime reaches packageTime; e.g. with 1.5 it fires on the first frame where the total
    /// is at least 1.5 s. PackageType 0 fires on the next frame, and any other value keeps the flag
    /// set and checks again each frame.
    /// </summary>
    void Update()
    {
        if (sureClick)
        {
            buyTime += Time.unscaledDeltaTime;
            if(buyTime >= packageTime && SingletonNoMono<SystemCaller>.Instance.PackageType() == 1)
            {
                sureClick = false;
                SureButtonClick();
            }else if (SingletonNoMono<SystemCaller>.Instance.PackageType() == 0)
            {
                sureClick = false;
                SureButtonClick();
            }
        }
        // Refreshes the coin/diamond display every frame, whether or not a buy is pending.
        mUICoinDiamond.UpdatePlayerInfo(pd);
        
    }
    /// <summary>
    /// Adds every entry of the gift's getItem map to the player. Unlike PaymentSuccess, it opens no
    /// reward panel and does not call mAction.
    /// </summary>
    private void pay()
    {
        Dictionary<int, int> items = ConfigDataT<DLGiftData>.dataMap[mGiftIndex].getItem;
        RCPlayerData pd = RCPlayerData.Instance;
        foreach (KeyValuePair<int, int> itm in items)
        {
            pd.AddAll(itm.Key, itm.Value);
        }
    }
    /// <summary>
    /// Blocks a second order while one is pending; cleared by both purchase callbacks and on show
    /// and hide.
    /// </summary>
    private bool mIsPay = false;
    private void SureButtonClick()
    {
        // A gift with spill 0 is granted at once with no order.
        if (ConfigDataT<DLGiftData>.dataMap[mGiftIndex].spill == 0)
        {
            pay();
            return;
        }
        
        if (mIsPay)
        {
            return;
        }
        mIsPay = true;
        // Order ids per gift: 212 orders 10 and 216 orders 15. onPurchaseSuccessed checks for
        // exactly these pairs.
        switch (mGiftIndex)
        {
            case 212:
                PurchaseManager.Instance.OrderItem(10);
                break;
            case 216:
                PurchaseManager.Instance.OrderItem(15);
                break;
        }
    }
    
    /// <summary>
    /// Uses the same pairs offset by 100, so 212 orders 110 and 216 orders 115.
    /// </summary>
    private void CancelButtonClick()
    {
        switch (mGiftIndex)
        {
            case 212:
                PurchaseManager.Instance.OrderItem(110);
                break;
            case 216:
                PurchaseManager.Instance.OrderItem(115);
                break;
        }
    }
    
    /// <summary>
    /// Only a success whose type matches the current gift's order (10 with 212, 15 with 216) hides
    /// the panel and grants the rewards. Any other success only clears mIsPay.
    /// </summary>
    public void onPurchaseSuccessed(int type)
    {
        mIsPay = false;
        if ((type == 10 && mGiftIndex == 212) || (type == 15 && mGiftIndex == 216))
        {
            SingletonNoMono<SystemCaller>.Instance.PackageBuy_Click();
            Hide();

            if(mGiftIndex == 215)
            {
                RCPlayerData.Instance.SetShopLimit(ConfigDataT<DLGiftData>.dataMap[mGiftIndex].searchID);
            }
            
            PaymentSuccess();
        }
    }
    
    /// <summary>
    /// Clearing the guard lets a later buy click order again.
    /// </summary>
    public void onPurchaseFailed()
    {
        mIsPay = false;
    }
    
    private void PaymentSuccess()
    {
        RCPlayerData pd = RCPlayerData.Instance;


        Debug.Log("Payment GiftIndex="+mGiftIndex);
        // Gift 216 also hides the main panel's novice gift button and marks the novice gift as
        // bought.
        if (mGiftIndex == 216)
        {
                //移除掉主界面的新手礼包按钮
                RCMainPanel pRCMainUI = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null, null);
                if (pRCMainUI != null)
                {
                    pRCMainUI.mBtnNoviceGift.Hide();
                }
                //设置新手礼包已购买
        		pd.IsNovie = true;
            
        }
        Dictionary<int, int> items = ConfigDataT<DLGiftData>.dataMap[mGiftIndex].getItem;
        // Only the key FirstKey returns for the map is checked, and it decides the reward UI for
        // the whole gift: prop info goes to ShowRCGetPanel, anything else is added here and shown
        // in RCGetRolePanel.
        if (pd.IsPropInfo(pd.FirstKey(items)))
        {
            PropGetWithUI_WithData();
        }
        else
        {
            List<int> plist = new List<int>();
            foreach (KeyValuePair<int, int> itm in items)
            {
                pd.AddAll(itm.Key, itm.Value);
                plist.Add(itm.Key);
            }
            // Outside an activity game, the first granted id becomes pInGameModelName.
            if (!MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame)
            {
                pd.pInGameModelName = plist[0];
            }

            RCUILogic.Instance.SetPlayerData(pd);
            RCGetRolePanel mPageShare = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetRolePanel>(null, null);
            if (plist.Count != 0)
            {
                // The role panel receives mAction, so calling the caller back is left to that
                // panel on this path.
                mPageShare.setparam(mGiftIndex, plist, null, mAction);
                if (mPageShare != null)
                {
                    mPageShare.Show();
                }
            }
        }
    }
    
    
    
    /// <summary>
    /// Adds all the gift's items to the player, then picks the reward UI. With a callback and no
    /// gifts left in the queue, non-type-4 gifts show ShowRCGetPanel carrying mAction, and type-4
    /// gifts call mAction(true) at once. Otherwise non-type-4 gifts show the panel with no callback
    /// and type-4 gifts show nothing. Example: for a queue of two type-4 gifts, the first grant
    /// calls nothing and the second calls mAction(true).
    /// </summary>
    private void PropGetWithUI_WithData()
    {
        Dictionary<int, int> items = ConfigDataT<DLGiftData>.dataMap[mGiftIndex].getItem;
        RCPlayerData pd = RCPlayerData.Instance;

        foreach (KeyValuePair<int, int> itm in items)
        {
            pd.AddAll(itm.Key, itm.Value);
        }
        RCUILogic.Instance.SetPlayerData(pd);
        
        if (mAction != null && x_list != null && x_list.Count == 0)
        {
            if (ConfigDataT<DLGiftData>.dataMap[mGiftIndex].type != 4)
            {
                ShowRCGetPanel mShowPanel = new ShowRCGetPanel();
                 mShowPanel .Init(items, string.Empty, "Title", null, mAction);
            }
            else
            {
                if (mAction != null)
                {
                    mAction(true);
                }
            }
        }
        else
        {
            if (ConfigDataT<DLGiftData>.dataMap[mGiftIndex].type != 4)
            {
            ShowRCGetPanel mShowPanel = new ShowRCGetPanel();
            mShowPanel.Init(items, string.Empty, "Title", null, null);
            }
        }

    }

    /// <summary>
    /// Holds a reference to the caller's list, not a copy, so the removals below also shrink the
    /// list the caller passed in.
    /// </summary>
    private List<int> x_list = new List<int>();
    /// <summary>
    /// For any non-empty list, loads the head through Setdata(int) and then removes it, e.g. [213,
    /// 201] loads 213 and leaves [201]. An empty list changes nothing and keeps the previous gift.
    /// </summary>
    public void Setdata(List<int> index, Action<bool> _saction = null)
    {
        x_list = index;
        if (x_list.Count == 1 && x_list.Count != 0)
        {
            Setdata(x_list[0], _saction);
            x_list.Remove(x_list[0]);
        }
        else if (x_list.Count >= 1)
        {
            int x_I = x_list[0];
            Setdata(x_I, _saction);
            x_list.Remove(x_list[0]);
        }
        

    }

    //信条Icon
    private void GiftItem()
    {
        Dictionary<int, int> items = ConfigDataT<DLGiftData>.dataMap[mGiftIndex].getItem;
        GiftItem newGiftItem=null;
        int i = 0;
        // Old rows are hidden and the list is cleared before new rows are added, so rows from a
        // previous gift do not stay visible.
        foreach (GiftItem oldRow in mGiftRows)
        {
            oldRow.Hide();
        }
        mGiftRows.Clear();
        //创建信条Icon
        foreach(KeyValuePair<int, int> itm in items)
        {
            // One row per getItem entry, named propItem0, propItem1 and so on, in the dictionary's
            // enumeration order.
            newGiftItem = AddElement<GiftItem>(GiftPropItem, string.Format("propItem{0}", i));
            newGiftItem.Show();
            newGiftItem.PropInit(itm.Key, itm.Value);
            mGiftRows.Add(newGiftItem);
            i++;
        }
        
    }
}


/// <summary>
/// One reward row: the icon loads from RCGetPanel by item id, and the count is shown as text, e.g.
/// PropInit(3, 50) loads Image/RCat/RCGetPanel/3 and shows "50".
/// </summary>
public class GiftItem : UIElement
{
    private UIImage PropImg;
    private UIText PropNum;

    protected override void OnCreate()
    {
        PropImg = GetElement<UIImage>("PropImg");
        PropNum = GetElement<UIText>("Text");
    }
    
    public void PropInit(int CostType, int CostNum)
    {
        PropImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", CostType)));
        PropNum.SetText(CostNum.ToString());
    }

    protected override void OnShow()
    {
        base.OnShow();
        
    }

    protected override void OnHide()
    {
        base.OnHide();
       
    }
    
}
    

/*
 * 测试二级窗口，主要用来打开和关闭某些礼包
 */  
public class RCGiftTestPanel : UIBoxBase
{
    /// <summary>
    /// Buttons built at creation, one per gift id; OnButtonClick finds the clicked one here.
    /// </summary>
    private List<UIButton> mBtnList = new List<UIButton>();
    private Transform mBtnsParent;
    private UIButton mOriginBtn;
    
    private UIButton mBtnClose;
    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnsParent = transform.FindChild("Btns");

        mOriginBtn = GetElement<UIButton>("Btns/Btn");
        mOriginBtn.Hide();

        GameObject go = null;
        foreach (int index in ConfigDataT<DLGiftData>.dataMap.Keys)
        {
            // Each clone is named Btn plus its id so GetElement can find it by path, and its label
            // holds the id that OnButtonClick parses back, e.g. key 205 gives Btn205 labelled
            // "205".
            go = Instantiate(mOriginBtn.gameObject, mOriginBtn.transform.parent);
            go.name = "Btn" + index;
            UIButton button = GetElement<UIButton>("Btns/" + go.name);
            button.Show();
            Text tTxt = button.transform.GetChild(0).GetComponent<Text>();
            tTxt.text = index.ToString();
            button.OnBindEventClick(OnButtonClick);
            mBtnList.Add(button);
        }
    }

    /// <summary>
    /// 添加额外的按钮,比如签到
    /// </summary>
    void ExtraBtn()
    {
        GameObject go = null;
            go = Instantiate(mOriginBtn.gameObject,mOriginBtn.transform.parent);
            go.name = "Btn" + 215;
            UIButton button = GetElement<UIButton>("Btns/" + go.name);
            button.Show();
            Text tTxt = button.transform.GetChild(0).GetComponent<Text>();
            tTxt.text = "215";
            button.OnBindEventClick(OnButtonClick);
            mBtnList.Add(button);
        
    }

    protected override void OnButtonClick(GameObject go)
    {
        for (int i = 0; i < mBtnList.Count; ++i)
        {
            if (go == mBtnList[i].gameObject)
            {
                int tGitfIndex = int.Parse(mBtnList[i].transform.GetChild(0).GetComponent<Text>().text);
                // Ids up to 214 open that one gift through GiftClick; higher ids ignore their own
                // id and open the fixed queue in Free_A.
                if (tGitfIndex <= 214)
                {
                    //*******弹出礼包
                    UIManager.Instance.GiftClick(tGitfIndex);

                }
                else
                {
                    //*******弹出礼包
                    Free_A();
                }
                break;
            }
        }

        
        // Checked after the loop, since the close button is not in mBtnList.
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    /// <summary>
    /// Queues gifts 213 and then 201 through GiftClickList, with a callback that only logs.
    /// </summary>
    private void Free_A()
    {
        List<int> x_IL1 = new List<int>();
        

        x_IL1.Add(213);
        x_IL1.Add(201);



        UIManager.Instance.GiftClickList(x_IL1, (flag) => { Debug.Log("Hi"); });
    }

    /// <summary>
    /// Opens gift 201 when DropC_Function is 1. Its callback then opens 202 if DropD_Function is 1
    /// at that moment, whatever flag 201 reported.
    /// </summary>
    private void C_D()
    {
        if (SingletonNoMono<SystemCaller>.Instance.DropC_Function() == 1)
        {
            UIManager.Instance.GiftClick(201, (flag) =>
            {
                if (SingletonNoMono<SystemCaller>.Instance.DropD_Function() == 1)
                {
                    UIManager.Instance.GiftClick(202, (flag2) =>
                    {
                        Debug.Log("Hi");
                    });
                }
            });
        }


    }
}

/// <summary>
/// A panel that adds nothing to the base class's create, show and hide.
/// </summary>
public class RCGoldmemberPanel : UIBoxBase
{
    protected override void OnCreate()
    {
        
    }

    protected override void OnShow()
    {
        base.OnShow();
        
    }

    protected override void OnHide()
    {
        base.OnHide();
       
    }

    void Update()
    {
        
    }
    
}
