/*
 * Keeps a duplicate-free list of UI listeners and sends each order to Billing.Pay with two
 * callbacks. The result goes to every listener registered when the callback arrives; on success
 * the listeners get the product id, on failure they get nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using PhoneSdk;

/// <summary>
/// 支付: 向手机的支付 SDK 下单, 结果通知给注册了的界面 (IPurchase)
/// </summary>
public class PurchaseManager : SingletonNoMono<PurchaseManager>
{
    private List<IPurchase> mNotifyList = new List<IPurchase>();

    public void RegisterNotify(IPurchase notify)
    {
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    public void UnRegisterNotify(IPurchase notify)
    {
        // Removing a listener that was never registered does nothing.
        mNotifyList.Remove(notify);
    }

    /// <summary>
    /// 购买商品 productId, 结果由 SDK 回调
    /// </summary>
    public void OrderItem(int productId)
    {
        Billing.Pay(productId, OnPurchaseSuccessed, OnPurchaseFailed);
    }

    // 界面在回调里可能关闭并注销自己, 所以通知一份拷贝
    private void OnPurchaseSuccessed(int productId)
    {
        Debug.Log("Purchase success " + productId);
        List<IPurchase> list = new List<IPurchase>(mNotifyList);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].onPurchaseSuccessed(productId);
        }
    }

    private void OnPurchaseFailed(int productId)
    {
        // Listeners are not told which product failed; the id is only logged.
        Debug.Log("Purchase failed " + productId);
        List<IPurchase> list = new List<IPurchase>(mNotifyList);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].onPurchaseFailed();
        }
    }
}
