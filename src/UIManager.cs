/*
 * Keeps one UI root (camera plus canvas) alive across scenes and opens or removes pages through
 * the current game state. Init must run before pCanvase, pUICamera or pNormalList are used, since
 * they read the objects it creates. Page helpers create a page with CreateAndGetUIPage, configure
 * it, then Show it. DeleteUI unregisters a page from the state before destroying it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 界面管理: UI 相机和画布 (Resources "UI/UIRoot"), 以及打开提示框, 礼包框, 删除界面
/// </summary>
public class UIManager : SingletonNoMono<UIManager>
{
    private const string UIROOT_PATH = "UI/UIRoot";

    private GameObject mUIRoot;
    private Canvas mCanvas;
    private Camera mUICamera;
    private List<UIBoxBase> mNormalList = new List<UIBoxBase>();

    public Canvas pCanvase
    {
        get { return mCanvas; }
    }

    public Camera pUICamera
    {
        get { return mUICamera; }
    }

    /// <summary>
    /// 画布下当前打开着的界面
    /// </summary>
    public List<UIBoxBase> pNormalList
    {
        get
        {
            // The same list object is cleared and refilled on every read, so a list kept from an
            // earlier read changes as well. Only direct children of the canvas that are shown are
            // collected.
            mNormalList.Clear();
            Transform canvasTrans = mCanvas.transform;
            for (int i = 0, max = canvasTrans.childCount; i < max; i++)
            {
                UIBoxBase box = canvasTrans.GetChild(i).GetComponent<UIBoxBase>();
                if (box != null && box.pIsShow)
                {
                    mNormalList.Add(box);
                }
            }
            return mNormalList;
        }
    }

    /// <summary>
    /// 创建 UI 相机和画布, 切换状态时保留
    /// </summary>
    public void Init()
    {
        // Repeated calls keep the first root; without this check, each call would add another
        // camera and canvas.
        if (mUIRoot != null)
        {
            return;
        }
        mUIRoot = Object.Instantiate(Resources.Load<GameObject>(UIROOT_PATH));
        mUIRoot.name = "UIRoot";
        // Because the root survives scene loads, pages under its canvas outlive state changes
        // unless they are deleted.
        Object.DontDestroyOnLoad(mUIRoot);
        mUICamera = mUIRoot.transform.Find("UICamera").GetComponent<Camera>();
        mCanvas = mUIRoot.transform.Find("Canvas").GetComponent<Canvas>();
        // Points the canvas at the root's own camera rather than at a scene camera.
        mCanvas.worldCamera = mUICamera;
    }

    /// <summary>
    /// 删除界面, 下次要用时重新创建
    /// </summary>
    public void DeleteUI(UIBoxBase box)
    {
        if (box == null)
        {
            return;
        }
        // The page is unregistered first, so the state does not hand it out while Destroy is still
        // pending until the end of the frame.
        GameStateManager.Instance.pCurrentGS.RemoveUIPage(box);
        Object.Destroy(box.gameObject);
    }

    /// <summary>
    /// 提示框: onConfirm/onCancel 在点确定/取消时调用
    /// </summary>
    public void ShowTip(RCTipPanel.VoidDelegate onConfirm, RCTipPanel.VoidDelegate onCancel, EnumDataDef.TipType type, string content)
    {
        RCTipPanel tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCTipPanel>(new TipData(type, content));
        if (tipPanel != null)
        {
            // Handlers are assigned, not added, so any earlier pair on the panel is replaced.
            tipPanel.OnTipConfirm = onConfirm;
            tipPanel.OnTipCancel = onCancel;
            tipPanel.Show();
        }
    }

    /// <summary>
    /// 弹出礼包 giftId, 关闭或领取后调用 action
    /// </summary>
    public void GiftClick(int giftId, Action<bool> action = null, int type = 0)
    {
        RCGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGiftPanel>();
        if (giftPanel != null)
        {
            giftPanel.Setdata(giftId, action);
            giftPanel.Show();
        }
    }

    /// <summary>
    /// 依次弹出一串礼包; 列表为空时直接调用 action(false)
    /// </summary>
    public void GiftClickList(List<int> giftList, Action<bool> action = null, int type = 0)
    {
        if (giftList.Count == 0)
        {
            if (action != null)
            {
                action(false);
            }
            return;
        }
        RCGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGiftPanel>();
        if (giftPanel != null)
        {
            giftPanel.Setdata(giftList, action);
            giftPanel.Show();
        }
    }
}
