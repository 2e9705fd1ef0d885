/*
 * Runs a small shop panel that offers six fixed goods in two groups of three and shows one group
 * according to SetGoodType. OnShow registers for purchase callbacks, pauses the game when it is
 * running, builds the item tiles from a template and widens the scroll content to fit them. A tap
 * on ids 13–15 places a store order through PurchaseManager, and the result comes back through
 * onPurchaseSuccessed or onPurchaseFailed. Other ids go to pay(), which checks the player's props.
 * Both paths add the getItem rewards to RCPlayerData, push the data to RCUILogic and call mAction.
 * SetGoodType and SetAction have to be called before Show, because OnShow reads mShowCoin.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using System;
using UGUI;

public class RCMiniShopPanel : UIBoxBase,IPurchase
{
    /// <summary>
    /// Minimum width of the scroll content. CommonSetWidth never makes it narrower than this.
    /// </summary>
    private const int TOTALWIDTH = 603;
    private List<RCShopItem> mShopItemList;
   
    private UIImage Tip;
    private UITweenerBase[] TipColour;
    private bool IsShowTip;
    /// <summary>
    /// Seconds the "not enough" tip stays visible. Update counts it down and puts it back to 1
    /// afterwards.
    /// </summary>
    private float TipShowTimer = 1f;
    private RCPlayerData pd = RCPlayerData.Instance;
    private int mShopId;
    private GameObject mOriginObj;
    private UIButton mCloseBtn;
    private bool mShowCoin = false;

    private Action<bool> mAction;
    private Action<bool> mHideAction;
    /// <summary>
    /// Set when a store order is sent. A success callback grants rewards only while this is true
    /// and the type equals mShopId.
    /// </summary>
    private bool mIsPay = false;

    protected override void OnCreate()
    {
        Tip = GetElement<UIImage>("Tipimage");
        TipColour = transform.FindChild("Tipimage").GetComponents<UITweenerBase>();

        mOriginObj = transform.FindChild("BG/Scorll/Content/Item").gameObject;

        mCloseBtn = GetElement<UIButton>("CloseBtn");
        mCloseBtn.OnBindEventClick(OnButtonClick);
    }
    /// <summary>
    /// With the default true, ids 23, 24 and 25 are shown. With false, ids 13, 14 and 15 are shown.
    /// </summary>
    public void SetGoodType(bool showCoin = true)
    {
        mShowCoin = showCoin;
    }
    public void SetAction(Action<bool> action = null, Action<bool> hideAction = null)
    {
        mAction = action;
        mHideAction = hideAction;
    }
    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "Shop", "1");
        PurchaseManager.Instance.RegisterNotify(this);
        mIsPay = false;

        // Pauses in the GameScreen scene or while ActivityOnlineCtl reports pIsGame. OnHide calls
        // GameResumeSpecial whether or not the game was paused here.
        if (Application.loadedLevelName == "GameScreen" || MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame)
        {
            TimeManager.Instance.GamePause();
        }

        // InitGood runs first because CommonSetWidth counts the RCShopItem children that it
        // creates.
        InitGood();
        CommonSetWidth();
    }

    private void CommonSetWidth()
    {
        RectTransform goRectTransform = mOriginObj.transform.parent.GetComponent<RectTransform>();
        float leftPadding = goRectTransform.GetComponent<GridLayoutGroup>().padding.left;
        float spaceX = goRectTransform.GetComponent<GridLayoutGroup>().spacing.x;
        float cellSizeX = goRectTransform.GetComponent<GridLayoutGroup>().cellSize.x;
        Vector2 size = goRectTransform.sizeDelta;
        int itemLen = goRectTransform.GetComponentsInChildren<RCShopItem>().Length;
        // The width covers every cell after the first, plus the left padding. For example, 6
        // items, cell 200, spacing 20 and padding 10 give 5 × 220 + 10 = 1110. With 3 items the
        // result would be 450, which is raised to 603.
        size.x = (itemLen - 1) * (cellSizeX + spaceX) + leftPadding;
        if (size.x < TOTALWIDTH)
        {
            size.x = TOTALWIDTH;
        }
        goRectTransform.sizeDelta = size;
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Unregistering here means purchase callbacks that arrive after closing are not delivered
        // to this panel. mHideAction is not cleared here.
        PurchaseManager.Instance.UnRegisterNotify(this);
        TimeManager.Instance.GameResumeSpecial();
        mAction = null;
        mIsPay = false;
    }

    /// <summary>
    /// Each entry in payItem is a prop id and an amount. Every entry the player can afford grants
    /// the whole getItem set once. Each entry they cannot afford starts the tip. mAction(true) runs
    /// after the loop in either case.
    /// </summary>
    public void pay()
    {
        Dictionary<int, int> itemDic = ConfigDataT<RCShopData>.dataMap[mShopId].payItem;
        foreach (KeyValuePair<int, int> item in itemDic)
        {
            if (pd.IsPropEnough(item.Key, item.Value))
            {
                Dictionary<int, int> getDic = ConfigDataT<RCShopData>.dataMap[mShopId].getItem;
                foreach (KeyValuePair<int, int> info in getDic)
                {
                    pd.AddAll(info.Key, info.Value);
                }
                // The reward panel opens only when IsPropInfo holds for the first reward id. Its
                // close callback fires mHideAction once and then clears it.
                if (pd.IsPropInfo(pd.FirstKey(getDic)))
                {
                    ShowRCGetPanel showinfo = new ShowRCGetPanel();
                    showinfo.Init(getDic, string.Empty, "Title", null, delegate(bool flag)
                    {
                        if (mHideAction != null)
                        {
                            mHideAction(true);
                            mHideAction = null;
                        }
                    });
                }
            }
            else
            {
                IsShowTip = true;
                // Restarts the first tweener on Tipimage from its beginning, so Tipimage needs at
                // least one UITweenerBase. Update then shows the tip for TipShowTimer seconds.
                TipColour[0].enabled = true;
                TipColour[0].ResetToBeginning();
            }
         }
        SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
        if (mAction != null)
        {
            mAction(true);
        }
    }
    public void onPurchaseSuccessed(int type)
    {
        // A callback for a different shop id, or one with no order pending, grants nothing. mIsPay
        // is reset in every case so that a new order can start.
        if (mIsPay && type == mShopId)
        {
            Dictionary<int, int> dic = ConfigDataT<RCShopData>.dataMap[mShopId].getItem;
            foreach (var item in dic)
            {
                pd.AddAll(item.Key, item.Value);
            }
            ShowRCGetPanel _dl = new ShowRCGetPanel();
            _dl.Init(dic, string.Empty, "Title", null, null);
            SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
            if (mAction != null)
            {
                mAction(true);
            }
        }
        mIsPay = false;
    }
    public void onPurchaseFailed()
    {
        mIsPay = false;
    }
    private void InitGood()
    {
        // The list is reused across shows and emptied before it is rebuilt.
        if (mShopItemList == null)
        {
            mShopItemList = new List<RCShopItem>();
        }
        else
        {
            mShopItemList.Clear();
        }
        RCShopItem mItem = null;
        int[] goodIDList = new int[]{
            13, 
            14,
            15,
            23,
            24,
            25,
         };
        // Each id gets an element named after it, such as "Item23". The element is initialised
        // with that id and its buy callback is bound to OnItemBuy.
        for (int i = 0, max = goodIDList.Length; i < max; i++)
        {
            mItem = AddElement<RCShopItem>(mOriginObj, string.Format("Item{0}", goodIDList[i]));
            if (mItem != null)
            {
                mItem.InitItem(goodIDList[i],true);
                mItem.OnItemBuy = OnItemBuy;
                // Every item starts hidden. Only the three ids that match mShowCoin are shown
                // again.
                mItem.Hide();
                if (mShowCoin)
                {
                    if (goodIDList[i] == 23 || goodIDList[i] == 24 || goodIDList[i] == 25)                    {
                        mItem.Show();
                    }
                }
                else
                {
                    if (goodIDList[i] == 13 || goodIDList[i] == 14 || goodIDList[i] == 15)                    {
                        mItem.Show();
                    }
                }
                mShopItemList.Add(mItem);
            }
        }
        // The template object is deactivated once all the items have been made from it.
        mOriginObj.SetActive(false);
    }

    private void OnItemBuy(int shopId)
    {
        Debug.Log("ShopID=" + shopId);
        mShopId = shopId;
        // For goods 13 to 15, mIsPay blocks repeat taps until a purchase callback or hide resets
        // it.
        if (shopId == 13 || shopId == 14 || shopId == 15)
        {
            if (mIsPay)
            {
                return;
            }
            mIsPay = true;
            PurchaseManager.Instance.OrderItem(shopId);
        }
        else
        {
            pay();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mCloseBtn.gameObject)
        {
            Hide();
        }
    }

    /// <summary>
    /// Drives the "not enough" tip: it keeps the tip visible until the timer runs out, then hides
    /// it and resets the timer.
    /// </summary>
    private void Update()
    {
        if (IsShowTip)
        {
            Tip.Show();
            TipShowTimer -= Time.deltaTime;
            if (TipShowTimer <= 0)
            {
                IsShowTip = false;
                Tip.Hide();
                TipShowTimer = 1;
            }
        }
    }
}
