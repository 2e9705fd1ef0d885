/*
 * Purchase dialog with a buy button and a close button. While shown, it stays registered with
 * PurchaseManager as an IPurchase listener. It registers in OnShow and unregisters in OnHide, so
 * the two calls must stay paired.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;
using JsonFx.Json;
using LitJson;

public class RCAllUppanel : UIBoxBase,IPurchase
{


    private UIButton mBtnBuy;
    private UIButton mBtnClose;
    protected override void OnCreate()
    {

        mBtnBuy = this.GetElement<UIButton>("BuyBtn/ImgBuy/Cost");
        // Both buttons go to the same handler, which tells them apart by their GameObject.
        mBtnBuy.OnBindEventClick(OnButtonClick);
        mBtnClose = this.GetElement<UIButton>("BtnClose/Image");
        mBtnClose.OnBindEventClick(OnButtonClick);
    }
    protected override void OnShow()
    {
        base.OnShow();
        PurchaseManager.Instance.RegisterNotify(this);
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

        // OnHide does not call base.OnHide, unlike OnShow, which calls base.OnShow.
        PurchaseManager.Instance.UnRegisterNotify(this);
    }
    /// <summary>
    /// These IPurchase callbacks take no action in this panel.
    /// </summary>
    public  void onPurchaseSuccessed(int type)
    {

    }

    public  void onPurchaseFailed()
    {
    }
}
