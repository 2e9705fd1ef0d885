/*
 * Builds the shop screen from ConfigDataT<RCShopData> entries. RCShopItem shows one offer with its
 * art, owned count and cost hint, and hands buy and tip clicks to delegates set by its owner.
 * RCShopPanel places RCHDShopItem entries under a coin and a diamond section, sends a clicked id
 * to PurchaseManager.OrderItem and keeps that id in Shopid. When onPurchaseSuccessed reports a
 * matching type, the configured getItem rewards go into RCPlayerData and a reward panel opens. The
 * panel is registered with PurchaseManager from OnShow until OnHide, and PropImgItem draws one
 * reward icon with a "+N" label.
 */
using UnityEngine;
using System.Collections.Generic;
using UGUI;

public class RCShopItem : UIElement
{
    private const string SHOPPATH = "Image/RCat/RCShopPanel/{0}";
    private const string COMMONPATH = "Image/RCat/RCCommon/{0}";
    private const string MINISHOPPATH = "Image/RCat/RCMiniShopPanel/{0}";
    /// <summary>
    /// Cached RCPlayerData singleton; every count and flag this item shows is read from it.
    /// </summary>
    private RCPlayerData pd = RCPlayerData.Instance;

    private UIImage mBG;
    private UIText PropNum;
    private UIImage mContent;
    private UIButton mBtnContent;
    private UIImage mHint;
    private UIImage mHad;
    /// <summary>
    /// InitItem shows this only when the matching pd.ShowNN flag for id 51 or 41–44 is 0, and hides
    /// it for every other id.
    /// </summary>
    public UIImage image;

    private UIButton mBtnBuy;
    /// <summary>
    /// Key into ConfigDataT&lt;RCShopData&gt;.dataMap. It is set by InitPropNum and InitItem and
    /// passed to both delegates.
    /// </summary>
    private int mShopId;
    public int pShopId
    {
        get { return mShopId; }
    }

    public delegate void ItemDelegate(int itemID);
    /// <summary>
    /// Called with mShopId when the buy button is clicked; nothing happens on click while it is
    /// null.
    /// </summary>
    public ItemDelegate OnItemBuy;

    public delegate void TipShowDelegate(int itemID);
    public TipShowDelegate OnTipShow;

    /// <summary>
    /// The "Content" child is fetched twice, as an image for its sprite and as a button for the tip
    /// click.
    /// </summary>
    protected override void OnCreate()
    {

        PropNum = GetElement<UIText>("PropNum");
        image = GetElement<UIImage>("Image1");
        mBG = GetElement<UIImage>("BG");
        mContent = GetElement<UIImage>("Content");
        mHint = GetElement<UIImage>("BtnBuy/Hint");
        mHad = GetElement<UIImage>("Had");

        mBtnBuy = GetElement<UIButton>("BtnBuy");
        mBtnContent = GetElement<UIButton>("Content");
        mBtnBuy.OnBindEventClick(ButtonClick);
        mBtnContent.OnBindEventClick(ButtonShow);
    }

    /// <summary>
    /// Only ids 51, 52 and 53 write text: a player counter plus GetPropNum of a fixed prop id. For
    /// example, pMagnetNum 2 plus GetPropNum(20020) 3 shows "5" for id 52. Other ids leave PropNum
    /// unchanged.
    /// </summary>
    public void InitPropNum(int id)
    {
        mShopId = id;
        if (mShopId == 52)
        {
            PropNum.SetText((pd.pMagnetNum + pd.GetPropNum(20020)).ToString());
        }
        else if (mShopId == 53)
        {
            PropNum.SetText((pd.pDCoinNum + pd.GetPropNum(20023)).ToString());
        }
        else if (mShopId == 51)
        {
            PropNum.SetText((pd.pBigSkill + pd.GetPropNum(20027)).ToString());
        }
    }

    /// <summary>
    /// The id must be a key of ConfigDataT&lt;RCShopData&gt;.dataMap, because every sprite path
    /// below indexes it.
    /// </summary>
    public void InitItem(int id, bool isMiniShop = false)
    {
        mShopId = id;
        InitPropNum(mShopId);

        if ((mShopId == 51 && pd.Show51 == 0) || (mShopId == 41 && pd.Show41 == 0) || (mShopId == 42 && pd.Show42 == 0) || (mShopId == 43 && pd.Show43 == 0) || (mShopId == 44 && pd.Show44 == 0))
        {
            image.Show();
        }
        else
        {
            image.Hide();
        }

        // Only id 51 makes PropNum visible here; other ids keep whatever visibility the element
        // already has.
        if (mShopId == 51)
        {
            PropNum.Show();
        }
        // The background always uses baseMapId from the shop folder. The content sprite switches
        // to the mini-shop folder and miniArtId when isMiniShop is true.
        mBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SHOPPATH, ConfigDataT<RCShopData>.dataMap[mShopId].baseMapId)));
        mContent.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(isMiniShop ? MINISHOPPATH : SHOPPATH, isMiniShop ? ConfigDataT<RCShopData>.dataMap[mShopId].miniArtId : ConfigDataT<RCShopData>.dataMap[mShopId].artId)));
        // PublishMentGame() == 1 picks the "_d" variant of the hint sprite. With EAni_Function()
        // == 1, costHintId "29" is swapped for "30", so that case loads
        // "Image/RCat/RCShopPanel/30_d".
        if (SingletonNoMono<SystemCaller>.Instance.PublishMentGame() == 1)
        {
            mHint.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SHOPPATH, ConfigDataT<RCShopData>.dataMap[mShopId].costHintId + "_d")));
            if (SingletonNoMono<SystemCaller>.Instance.EAni_Function() == 1 && (ConfigDataT<RCShopData>.dataMap[mShopId].costHintId == "29"))
            {
                mHint.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SHOPPATH, "30_d")));
            }
        }
        else
        {
            mHint.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SHOPPATH, ConfigDataT<RCShopData>.dataMap[mShopId].costHintId)));
            if (SingletonNoMono<SystemCaller>.Instance.EAni_Function() == 1 && (ConfigDataT<RCShopData>.dataMap[mShopId].costHintId == "29"))
            {
                mHint.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SHOPPATH, "30")));
            }
        }
        
        // ShowTip_Function() alone decides visibility: 0 hides the hint, and any other value shows
        // it.
        if (SingletonNoMono<SystemCaller>.Instance.ShowTip_Function() == 0)
        {
            mHint.Hide();
        }
        else
        {
            mHint.Show();
        }
        // ShowTipHD_Function() 0, 1 and 2 set the hint alpha to 0.9, 0.5 and 1. Any other value
        // keeps the current color.
        if (SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function() == 0)
        {
            Color color = new Color(1f,1f,1f,0.9f);
            mHint.SetColor(color);
        }
        else if (SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function() == 1)
        {
            Color color = new Color(1f,1f,1f,0.5f);
            mHint.SetColor(color);
        }
        else if (SingletonNoMono<SystemCaller>.Instance.ShowTipHD_Function() == 2)
        {
            Color color = new Color(1f,1f,1f,1f);
            mHint.SetColor(color);
        }
        // Runs last, so the buy button and "had" mark match GetShopLimit after all the art is set.
        DisplayHadUI();
    }

    /// <summary>
    /// The count is re-read after the handler runs, so the text picks up any change the handler
    /// made to pd.
    /// </summary>
    void ButtonClick(GameObject go)
    {
        if (OnItemBuy != null)
        {
            OnItemBuy(mShopId);
            InitPropNum(mShopId);
        }
    }

    void ButtonShow(GameObject go)
    {
        if (OnTipShow != null)
        {
            OnTipShow(mShopId);
        }
    }

    /// <summary>
    /// A shop limit of exactly 1 shows mHad and hides the buy button. Any other value shows the
    /// button again.
    /// </summary>
    public void DisplayHadUI()
    {
        if (RCPlayerData.Instance.GetShopLimit(mShopId) == 1)
        {
            mHad.Show();
            mBtnBuy.Hide();
        }
        else
        {
            mHad.Hide();
            mBtnBuy.Show();
        }
    }
}

/// <summary>
/// Shop window. OnShow builds the item lists, Update refreshes the coin and diamond display every
/// frame, and purchase results arrive through IPurchase.
/// </summary>
public class RCShopPanel : UIBoxBase ,IPurchase , IUpdateInfo
{

    private GameObject CoinShopItem;
    private GameObject DiamondShopItem;

    private UICoinDiamond mUICoinDiamond;
    private UIButton mBtnClose; //关闭按钮
    /// <summary>
    /// The id most recently passed to OnBuyShopItem. It stays 0 until the first click and is
    /// checked against the purchase result type.
    /// </summary>
    private int Shopid;

    private RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        CoinShopItem = transform.FindChild("New/Coin/CoinImagBg").gameObject;
        CoinShopItem.gameObject.SetActive(false);
        DiamondShopItem = transform.FindChild("New/Diamond/DiaImagBg").gameObject;
        DiamondShopItem.gameObject.SetActive(false);
        mUICoinDiamond = GetElement<UICoinDiamond>("UICoinDiamond");
        mBtnClose = GetElement<UIButton>("mBtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
    }

    /// <summary>
    /// 产生商城窗口元素
    /// </summary>
    private void shopCoinItem()
    {
            RCHDShopItem shopBaseItem = null;

            // i runs from 1 to the number of config keys, which treats the keys as 1..n. Ids 1–4
            // go under the coin template and 5–9 under the diamond template, and larger ids create
            // nothing. With 12 keys, 9 items are made.
            for(int i = 1; i <= ConfigDataT<RCShopData>.dataMap.Keys.Count ; ++i )
            {
                if (i <= 4 && i >= 1)
                {
                    shopBaseItem = this.AddElement<RCHDShopItem>(CoinShopItem, string.Format("Item{0}",i));
                    shopBaseItem.Show();
                    shopBaseItem.initShopItem(i);
                    shopBaseItem.OnShopItemClick = this.OnBuyShopItem;
                }
                if (i <= 9 && i > 4)
                {
                    shopBaseItem = this.AddElement<RCHDShopItem>(DiamondShopItem, string.Format("Item{0}",i));
                    shopBaseItem.Show();
                    shopBaseItem.initShopItem(i);
                    shopBaseItem.OnShopItemClick = this.OnBuyShopItem;
                }
            }
    }

    /// <summary>
    /// Ids 1–9 are forwarded unchanged to OrderItem. Any other id is still stored in Shopid, but no
    /// order is placed.
    /// </summary>
    private void OnBuyShopItem(int shopid)
    {
        Shopid = shopid;
        switch (shopid)
        {
            case 1:
                PurchaseManager.Instance.OrderItem(1);
                break;
            case 2:
                PurchaseManager.Instance.OrderItem(2);
                break;
            case 3:
                PurchaseManager.Instance.OrderItem(3);
                break;
            case 4:
                PurchaseManager.Instance.OrderItem(4);
                break;
            case 5:
                PurchaseManager.Instance.OrderItem(5);
                break;
            case 6:
                PurchaseManager.Instance.OrderItem(6);
                break;
            case 7:
                PurchaseManager.Instance.OrderItem(7);
                break;
            case 8:
                PurchaseManager.Instance.OrderItem(8);
                break;
            case 9:
                PurchaseManager.Instance.OrderItem(9);
                break;
        }
    }

    /// <summary>
    /// Registration comes before the items are built, so the panel is listed with PurchaseManager
    /// while it is visible.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        PurchaseManager.Instance.RegisterNotify(this);
        shopCoinItem();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "Shop", "1");
        GetComponent<Canvas>().sortingLayerName = "Effect";
    }

    /// <summary>
    /// Undoes the OnShow registration, unregisters from RCUILogic and clears
    /// SEHGameData.IsClickMainPanelBtn.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
        SEHGameData.Instance.IsClickMainPanelBtn = false;
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    /// <summary>
    /// Runs every frame while the component is active, so the coin and diamond counts follow pd
    /// without explicit refresh calls.
    /// </summary>
    void Update()
    {
        mUICoinDiamond.UpdatePlayerInfo(pd);
    }

    public void onPurchaseSuccessed(int type)
    {
        // The test amounts to type == Shopid with Shopid in 1–9. For example, type 3 with Shopid 3
        // grants rewards, but type 3 with Shopid 4 does nothing.
        if ((type == 1 && Shopid == 1) || (type == 2 && Shopid == 2) || (type == 3 && Shopid == 3) || (type == 4 && Shopid == 4) || (type == 5 && Shopid == 5) || (type == 6 && Shopid == 6) || (type == 7 && Shopid == 7) || (type == 8 && Shopid == 8) || (type == 9 && Shopid == 9))
        {
            // Each entry is a prop id mapped to an amount, and both are passed to AddAll.
            Dictionary<int, int> dic = ConfigDataT<RCShopData>.dataMap[Shopid].getItem;

            foreach (var item in dic)
            {
                pd.AddAll(item.Key, item.Value);
            }
            ShowRCGetPanel _dl = new ShowRCGetPanel();
            _dl.Init(dic, string.Empty, "Title", null, null);
            SingletonNoMono<SystemCaller>.Instance.OnEvent("shoppanel", dic.Keys.ToString(), dic.Values.ToString());
        }
    }

    public void UpdatePlayerInfo(RCPlayerData pd)
    {
    }

    /// <summary>
    /// A failed purchase leaves Shopid and the player data untouched.
    /// </summary>
    public void onPurchaseFailed()
    {
    }
}

/// <summary>
/// One reward icon: the sprite comes from the sign-panel folder, keyed by the prop type, and the
/// text is "+" plus the amount. For example, type 5 with Num 2 loads "Image/RCat/RCSignPanel/5" and
/// shows "+2".
/// </summary>
public class PropImgItem : UIElement
{
    private const string SIGNPATH = "Image/RCat/RCSignPanel/{0}";
    private UIImage PropImage;
    private UIText PropNum;
    private int Type;

    protected override void OnCreate()
    {
        PropImage = GetElement<UIImage>("propimg");
        PropNum = GetElement<UIText>("PropNum");
    }

    public void initImgItem(int type, int Num)
    {
        this.Type = type;
        PropImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SIGNPATH, type)));
        PropNum.SetText("+" + Num.ToString());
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
