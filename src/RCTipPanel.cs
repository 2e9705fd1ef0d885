/*
 * Shows a modal tip whose buttons depend on the TipData given to SetStateData: its type picks the
 * buttons in RefreshUI and its content fills the text. While shown it pauses the game in the game
 * scene or during an activity game and sits on the Effect sorting layer; hiding it resumes play.
 * Confirm and Buy both go to OnConfirm, and Cancel and Know to OnCancel; each calls the caller's
 * delegate before hiding, while Shop and Tool open their own panels instead. Every frame, Update
 * switches to a gift-tip look when SEHGameData flags a shop click.
 */
using UnityEngine;
using UGUI;
public class RCTipPanel : UIBoxBase
{
    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// Set by the caller and never cleared here, so a handler stays attached for later shows of
    /// this panel.
    /// </summary>
    public VoidDelegate OnTipConfirm;
    public VoidDelegate OnTipCancel;
    public UIButton mBtnConfirm;
    public UIButton mBtnCancel;
    UIButton mBtnKnow;
    UIButton mBtnShop;
    UIButton mBtnTool;
    UIButton mBtnBuy;
    UIImage LbBg;
    UIImage TipName;
    UIImage GiftTipName;
    UIImage LbTip;
    public UIText mTipText;
    /// <summary>
    /// Starts as ConfirmCancle, so a show without valid TipData gets the Confirm and Cancel pair.
    /// </summary>
    EnumDataDef.TipType mTipType = EnumDataDef.TipType.ConfirmCancle;
    UIBoxBase intentPanel;
    protected override void OnCreate()
    {
        LbTip = this.GetElement<UIImage>("Content/LbTip");
        TipName = this.GetElement<UIImage>("Content/title/Image");
        GiftTipName = this.GetElement<UIImage>("Content/title/TipImg");
        LbBg = this.GetElement<UIImage>("Content/LbTip/lbBG");
        mBtnCancel = this.GetElement<UIButton>("Content/Btns/BtnCancel");
        mBtnCancel.OnBindEventClick(this.OnCancel);
        mBtnKnow = this.GetElement<UIButton>("Content/Btns/Know");
        mBtnKnow.OnBindEventClick(this.OnCancel);
        mBtnConfirm = this.GetElement<UIButton>("Content/Btns/BtnConfirm");
        mBtnConfirm.OnBindEventClick(this.OnConfirm);
        mBtnBuy = this.GetElement<UIButton>("Content/Btns/BtnBuy");
        mBtnBuy.OnBindEventClick(this.OnConfirm);
        mTipText = this.GetElement<UIText>("Content/BG/Text");
        mBtnShop = this.GetElement<UIButton>("Content/Btns/BtnShop");
        mBtnShop.OnBindEventClick(this.OnShop);
        mBtnTool = this.GetElement<UIButton>("Content/Btns/BtnTool");
        mBtnTool.OnBindEventClick(this.OnTool);

    }
    void Update()
    {
        // Runs every frame after OnShow's RefreshUI, so while isClickShop is set it overrides the
        // type's layout. It uses the gift background from RCShopData for the current shopid, hides
        // the text, shows Know and hides Confirm and Cancel. When the flag is clear, only the
        // titles and background change and RefreshUI's buttons stand.
        if (SEHGameData.Instance.isClickShop)
        {
            LbBg.Show();
            LbTip.Show();
            TipName.Hide();
            LbBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(
                string.Format("Image/RCat/RCGiftPanel/{0}", ConfigDataT<RCShopData>.dataMap[SEHGameData.Instance.shopid].giftTipBG)));
            mTipText.Hide();
            mBtnKnow.Show();
            mBtnConfirm.Hide();
            mBtnCancel.Hide();
            GiftTipName.Show();
        }
        else 
        {
            GiftTipName.Hide();
            LbBg.Hide();
            LbTip.Hide();
            TipName.Show();
        }

    }
    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {        
        TipData sdata = data as TipData;
        // Null or data of another type leaves the previous type, text and intent box in place.
        if (sdata == null)
        {return;}
            mTipType = sdata.type;
            mTipText.SetText(sdata.Content);
            intentPanel = sdata.intentBox;
    }

    protected override void OnShow()
    {
        base.OnShow();
        RefreshUI();
        // Pauses only in the scene named GameScreen or while ActivityOnlineCtl reports a game;
        // anywhere else the tip leaves time running.
        if (Application.loadedLevelName == "GameScreen" 
            || MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame == true)
            TimeManager.Instance.GamePause();
        GetComponent<Canvas>().sortingLayerName = "Effect";
    }
    protected override void OnHide()
    {
        base.OnHide();
        // Resumes every time, even after shows that did not pause.
        TimeManager.Instance.GameResumeSpecial();
    }
    private void RefreshUI()
    {
        switch (mTipType)
        {
            case EnumDataDef.TipType.ConfirmCancle:
                mBtnCancel.Show();
                mBtnConfirm.Show();
                mBtnBuy.Hide();
                mBtnKnow.Hide();
                mBtnShop.Hide();
                mBtnTool.Hide();
                break;
            case EnumDataDef.TipType.Confirm:
                mBtnConfirm.Show();
                mBtnCancel.Hide();
                mBtnBuy.Hide();
                mBtnKnow.Hide();
                mBtnShop.Hide();
                mBtnTool.Hide();
                break;
            case EnumDataDef.TipType.Cancle:
                mBtnConfirm.Hide();
                mBtnCancel.Show();
                mBtnBuy.Hide();
                mBtnKnow.Hide();
                mBtnShop.Hide();
                mBtnTool.Hide();
                break;
            case EnumDataDef.TipType.BuyCancel:
                mBtnConfirm.Hide();
                mBtnCancel.Show();
                mBtnBuy.Show();
                mBtnKnow.Hide();
                mBtnShop.Hide();
                mBtnTool.Hide();
                break;
            // Quit reports an interrupt pause when shown, and OnCancel reports the matching
            // resume; confirming reports neither.
            case EnumDataDef.TipType.Quit:
                SingletonNoMono<SystemCaller>.Instance.OnEvent("interrupt", "pause", "1");
                mBtnConfirm.Show();
                mBtnCancel.Show();
                mBtnBuy.Hide();
                mBtnKnow.Hide();
                mBtnShop.Hide();
                mBtnTool.Hide();
                break;
            case EnumDataDef.TipType.ShopPanel:
                mBtnConfirm.Hide();
                mBtnCancel.Hide();
                mBtnBuy.Hide();
                mBtnKnow.Show();
                mBtnShop.Show();
                mBtnTool.Hide();
                break;
            case EnumDataDef.TipType.ToolPanel:
                mBtnConfirm.Hide();
                mBtnCancel.Hide();
                mBtnBuy.Hide();
                mBtnKnow.Show();
                mBtnShop.Hide();
                mBtnTool.Show();
                break;
            case EnumDataDef.TipType.CollectMainPanel:
                mBtnConfirm.Hide();
                mBtnCancel.Hide();
                mBtnBuy.Hide();
                mBtnKnow.Show();
                mBtnShop.Hide();
                mBtnTool.Hide();
                break;
            // Any other type falls back to the Confirm and Cancel pair.
            default:
                mBtnCancel.Show();
                mBtnConfirm.Show();
                mBtnBuy.Hide();
                mBtnKnow.Hide();
                mBtnShop.Hide();
                break;
        }

    }
    void OnShop(GameObject go)
    {
        RCShopPanel mShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>();
        if (mShopPanel != null) { mShopPanel.Show(); }
        this.Hide();
    }
    void OnTool(GameObject go)
    {
        RCRoleChangePanel mToolPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRoleChangePanel>();
        if (mToolPanel != null)
        {
            RCToolPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCToolPanel>();
            // The role page opens on the role selected in RCToolPanel, placed at z -500. The tip
            // hides itself even when that page could not be created.
            mToolPanel.ShowId = mainPanel.Roleid;
            mToolPanel.transform.localPosition = new Vector3(0, 0, -500);
            mToolPanel.Show();
        }
        this.Hide();
    }
    void OnConfirm(GameObject go)
    {
        if (OnTipConfirm != null)
        {
            OnTipConfirm(go);
        }
        // Clears the main-panel click flag after the handler runs, whatever the handler did.
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        this.Hide();
    }
    void OnCancel(GameObject go)
    {

        switch (mTipType)
        {
            case EnumDataDef.TipType.Quit:
                SingletonNoMono<SystemCaller>.Instance.OnEvent("interrupt", "resume", "1");
                break;
        }
        if (OnTipCancel != null)
        {
            OnTipCancel(go);
        }
        this.Hide();
    }
}
