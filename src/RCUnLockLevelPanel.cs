/*
 * Shows a prompt asking whether to unlock the currently selected level, and listens to
 * PurchaseManager while visible. OnShow chooses the prompt from pd.pCurSelectLevel: levels 5, 10,
 * 15 and 20 say the star total is below 8, 20, 30 or 47. Any other level keeps whatever text
 * LevelText already has. OnHide unregisters what OnShow registered, so each show needs a matching
 * hide.
 */
using UnityEngine;

public class RCUnLockLevelPanel : UIBoxBase, IPurchase
{
    private UIButton mBtnBuy;

    private UIButton mBtnClose;

    private UIText LevelText;

    /// <summary>
    /// Taken once when the panel is constructed, not on each show.
    /// </summary>
    private RCPlayerData pd = RCPlayerData.Instance;

    public RCUnLockLevelPanel()
    {
    }

    protected override void OnCreate()
    {
        mBtnBuy = GetElement<UIButton>("BuyBtn/ImgBuy/Cost");
        // Both buttons share OnButtonClick, which tells them apart by comparing the clicked
        // GameObject.
        mBtnBuy.OnBindEventClick(OnButtonClick);

        mBtnClose = GetElement<UIButton>("BtnClose/Image");
        mBtnClose.OnBindEventClick(OnButtonClick);

        LevelText = GetElement<UIText>("BuyBtn/Text");
    }

    protected override void OnShow()
    {
        base.OnShow();
        PurchaseManager.Instance.RegisterNotify(this);

        if (pd.pCurSelectLevel == 5)
        {
            LevelText.SetText("累计星星不足8是否需要进行关卡解锁");
        }

        if(pd.pCurSelectLevel == 10)
        {
            LevelText.SetText("累计星星不足20是否需要进行关卡解锁");
        }

        if (pd.pCurSelectLevel == 15)
        {
            LevelText.SetText("累计星星不足30是否需要进行关卡解锁");
        }

        if (pd.pCurSelectLevel == 20)
        {
            LevelText.SetText("累计星星不足47是否需要进行关卡解锁");
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnBuy.gameObject)
        {

        }
        else if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    protected override void OnHide()
    {
        PurchaseManager.Instance.UnRegisterNotify(this);
    }

    public void onPurchaseSuccessed(int type)
    {
      
    }

    public void onPurchaseFailed()
    {
       
    }

}
