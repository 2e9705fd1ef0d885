/*
 * Shows the challenge list. Each time the panel opens, it rebuilds one RCChallengeItem per
 * ChallengeData row, sizes the scroll content for a single column, and pops the cards in one after
 * another with a repeating invoke. Closing plays the second position tween on the mask and hides
 * the panel after a short wait. Hiding resets the main-panel click flag and asks for the
 * advertisement panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UGUI;

public class RCChallengePanel : UIBoxBase
{

    public List<RCChallengeItem> ChallengeItem = new List<RCChallengeItem>();
    /// <summary>
    /// Interval in seconds between card pop-ins.
    /// </summary>
    private float ChallengeShow = 0.1f;
    private GameObject ChangeItem;
    public UIButton mBtnClose;
    private int ChallengeNum;
    private RectTransform mContent;
    private GridLayoutGroup mGrid;
    /// <summary>
    /// Delay before Hide, which gives the close tween time to play.
    /// </summary>
    private float HideTime = 0.4f;
    public UIImage Mask;
    public UIImage CloseBg;
    RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        Mask = GetElement<UIImage>("Mask");
        CloseBg = GetElement<UIImage>("Mask/mBtnClose");
        ChangeItem = this.transform.FindChild("Mask/ChallengeList/Challenge/Viewport/Content/item").gameObject;
        ChangeItem.gameObject.SetActive(false);
        mBtnClose = GetElement<UIButton>("Mask/mBtnClose/mBtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mContent = this.transform.FindChild("Mask/ChallengeList/Challenge/Viewport/Content").GetComponent<RectTransform>();
        mGrid = mContent.GetComponent<GridLayoutGroup>();
    }

    private void SetContentSize()
    {
        Vector2 size = mContent.sizeDelta;
        int itemNum = ConfigDataT<ChallengeData>.dataMap.Keys.Count;
        int condition = itemNum  ;//降行
        // One card per row, so height is the item count times cell height plus spacing. For
        // example, 5 rows of 200 with spacing 20 give 1100.
        size.y = condition * (mGrid.spacing.y + mGrid.cellSize.y);
        mContent.sizeDelta = size;

    }
    protected override void OnShow()
    {
        Show();
        ChallengeNum = 0;
        initChangeItem();
        // Starts at once and ticks every ChallengeShow seconds until ChallengeItemShow cancels it.
        InvokeRepeating("ChallengeItemShow", 0f, ChallengeShow);   
        Mask.GetComponents<UITweenPosition>()[0].ResetToBeginning();
        Mask.GetComponents<UITweenPosition>()[0].enabled = true;

        CloseBg.GetComponent<UITweenScale>().ResetToBeginning();
        CloseBg.GetComponent<UITweenScale>().enabled = true;
        for (int i=0;i<ChallengeItem.Count;i++)
        {
            ChallengeItem[i].Common.transform.localScale = new Vector3(0, 0, 1);
        }
        GetComponent<Canvas>().sortingLayerName= "Effect";
        SingletonNoMono<SystemCaller>.Instance.DisplayBannerNotify("2");
        SingletonNoMono<SystemCaller>.Instance.OnEvent("ChallengePanel","0","0");
    }
    private void initChangeItem()
    {
        ChallengeItem.Clear();
        // Ids run from 1 to Count and are used as ChallengeData keys.
        for (int i = 1; i <= ConfigDataT<ChallengeData>.dataMap.Keys.Count; i++)
        {

            RCChallengeItem mCellItem = null;
            mCellItem = AddElement<RCChallengeItem>(ChangeItem, string.Format("Item{0}", i));
            mCellItem.Common.transform.localScale = new Vector3(0, 0, 1);
            mCellItem.initItem(i);
            mCellItem.Show();
            ChallengeItem.Add(mCellItem);
        }
        SetContentSize();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Mask.GetComponents<UITweenPosition>()[1].ResetToBeginning();
            Mask.GetComponents<UITweenPosition>()[1].enabled = true;
            StartCoroutine(HideShow(HideTime));

        }
    }
    private IEnumerator HideShow(float time)
    {
        yield return new WaitForSeconds(time);
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        Hide();
    }
    protected override void OnHide()
    {
        Hide();
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        SEHGameData.Instance.ShowAdvertisemenPanel();
    }
   

    private void ChallengeItemShow()
    {
        if (ChallengeItem.Count > 0)
        {
            // Cancels on reaching the last child, but this tick still animates it. CancelInvoke
            // with no arguments stops every pending Invoke on this component.
            if (ChallengeNum == mContent.childCount-1)
                CancelInvoke();
            // Children named item are the hidden template. They get no tween but still count in
            // childCount and in ChallengeNum.
            if (mContent.GetChild(ChallengeNum).name != "item")
            {
                mContent.GetChild(ChallengeNum).GetChild(0).gameObject.GetComponent<UITweenScale>().ResetToBeginning();
                mContent.GetChild(ChallengeNum).GetChild(0).gameObject.GetComponent<UITweenScale>().enabled = true;
            }
            ChallengeNum++;
        }

    }
}
