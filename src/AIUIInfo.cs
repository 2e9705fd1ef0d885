/*
 * A click minigame panel that grants a tiered reward. Each time it is shown, ResetUIInfo picks a
 * random RCAIAwardData entry and takes its maxHit as the click target. Each button press advances
 * the fill bar and reveals up to three stars as the count crosses the entry's low, middle and high
 * thresholds. The round ends when the target is reached or HitAIEventDone is called. HideProcess
 * then picks the reward tier, adds coin and diamond amounts to the RCGamePanel set through
 * GetGamePanel, and a coroutine shows the items one by one. The last item's tween hides the panel,
 * and OnHide fires the stored callback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// AIUIInfo: AI帮忙界面.
/// </summary>
public class AIUIInfo : UIElement
{
    #region Params
    /// <summary>
    /// Sprite folder prefix passed to every award item in DealyInitAward.
    /// </summary>
    const string PATH = "Image/RCat/RCGetPanel/";
    #endregion

    #region Model
    // UI
    UIButton mBtnHit;
    /// <summary>
    /// Its fillAmount is set to clicks divided by maxHit.
    /// </summary>
    UIImage mFillImg;

    UIImage mItemImg;
    UIText mItemNum;

    /// <summary>
    /// Parent of the fill bar and the stars; it is hidden when the round ends.
    /// </summary>
    GameObject mProcessObj;
    /// <summary>
    /// Parent of the award item slots; it starts inactive, so slots appear only when DealyInitAward
    /// activates them.
    /// </summary>
    GameObject mOriginObj;
    /// <summary>
    /// Two slots are created up front; DealyInitAward adds more when a tier lists more items, and
    /// slots are never removed.
    /// </summary>
    private List<UIImageTextDot> mAwardList = new List<UIImageTextDot>();
    /// <summary>
    /// Index 0, 1 and 2 are the low, middle and high stars; SetUIInfo reads all three, so Stars
    /// needs at least three children.
    /// </summary>
    private List<UIImage> mListStars = new List<UIImage>();

    // Logic
    int mCurLevel;      // 当前等级 1：初级 2：中级 3：高级
    /// <summary>
    /// Key into RCAIAwardData.dataMap, drawn fresh on each show from 1 to Count, so the keys are
    /// expected to run contiguously from 1.
    /// </summary>
    int mIndex;         // guide config id
    /// <summary>
    /// Number of hits that ends the round, copied from the entry's maxHit.
    /// </summary>
    int mClickTotal;
    int mClickCount;
    /// <summary>
    /// Set on each press and cleared only if the round continues, so after the final hit further
    /// presses are ignored until ResetUIInfo.
    /// </summary>
    bool mIsClick;
    /// <summary>
    /// Invoked with true in OnHide and then cleared, so it fires once per SetAction call.
    /// </summary>
    Action<bool> mAction;

    // 限定1次只发3星奖励
    bool mIsFinishEvent;

    /// <summary>
    /// Effect root found on the parent, not under this panel; PlayEffect and HideEffect look up
    /// their effects by name beneath it.
    /// </summary>
    Transform mEffetTrans;

    /// <summary>
    /// Receives the coin and diamond totals in DisPlayAward, so it must be set before the round
    /// ends.
    /// </summary>
    RCGamePanel mGamePanel;
    #endregion

    #region override Function
    protected override void OnCreate()
    {
        mBtnHit = GetElement<UIButton>("BtnHit");
        mBtnHit.OnBindEventClick(OnButtonClick);
        mProcessObj = transform.FindChild("Process").gameObject;
        mOriginObj = transform.FindChild("Award").gameObject;
        mOriginObj.SetActive(false);
        mFillImg = GetElement<UIImage>("Process/Fill/Image");
        mItemImg = GetElement<UIImage>("Award/Item");
        mItemNum = GetElement<UIText>("Award/Num");
        
        // Pre-creates two hidden slots named Award0 and Award1 under the award parent.
        for (int i = 0; i < 2; i++)
        {
            mAwardList.Add(AddElement<UIImageTextDot>(mOriginObj, "Award" + i));
            mAwardList[i].gameObject.SetActive(false);
        }

        /*** 更新星星等级进度变化 ***/
        Transform tempTransStars = mProcessObj.transform.FindChild("Stars");
        UIImage tempUIImgs = null;
        // Collects one image per child of Stars, using the paths Stars/1/Image, Stars/2/Image and
        // so on, so list order follows the child numbering.
        for (int i = 0, max = tempTransStars.childCount; i < max; i++)
        {
            tempUIImgs = GetElement<UIImage>("Process/Stars/" + (i + 1) + "/Image");
            mListStars.Add(tempUIImgs);
        }
        mEffetTrans = transform.parent.FindChild("EffectUI");
    }

    public void SetAction(Action<bool> action)
    {
        mAction = action;
    }

    /// <summary>
    /// Stores the panel; it does not return anything.
    /// </summary>
    public void GetGamePanel(RCGamePanel panel)
    {
        mGamePanel = panel;
    }

    /// <summary>
    /// 接受任务完成的标记
    /// </summary>
    public void HitAIEventDone()
    {
        // Lets outside code end the round early. After HideProcess has set mIsFinishEvent, further
        // calls do nothing, so the reward is granted once per round.
        if (mIsFinishEvent)
            return;
        HideProcess();
    }

    protected override void OnShow()
    {
        base.OnShow();
        SEHAudioManager.Instance.PlayAudio("attack_star", false, true, AudioType.Sound);
        // Every show starts a fresh round with a new random entry.
        ResetUIInfo();
    }

    protected override void OnHide()
    {
        base.OnHide();
        HideEffect("EUI_GameP_011");//去子的特效
        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
    }
    #endregion

    #region Logic function
    void ResetUIInfo()
    {
        mProcessObj.SetActive(true);
        mFillImg.image.fillAmount = 0;
        mIsFinishEvent = false;
        mBtnHit.Show();

        foreach (UIImage item in mListStars)
        {
            item.Hide();
        }

        mCurLevel = 0;
        // Random.Range with int arguments excludes the upper bound, so with 3 entries this yields
        // 1, 2 or 3.
        mIndex = UnityEngine.Random.Range(1, ConfigDataT<RCAIAwardData>.dataMap.Count+1);
        mClickTotal = ConfigDataT<RCAIAwardData>.dataMap[mIndex].maxHit;
        mClickCount = 0;
        mIsClick = false;

        // Clear effect
        Transform itemT = mEffetTrans.FindChild("EUI_GameP_010");
        // Switches off the star sub-effects left on by the last round, since PlayEffect only ever
        // switches these children on.
        for (int i = 0, max = itemT.childCount; i < max; i++)
        {
            itemT.GetChild(i).gameObject.SetActive(false);
        }

        Transform item1T = mEffetTrans.FindChild("EUI_GameP_011");
        for (int i = 0, max = item1T.childCount; i < max; i++)
        {
            item1T.GetChild(i).gameObject.SetActive(false);
        }

        // 指引
        PlayEffect("EUI_GameP_09");//箭头指示：点击这里帮助格格吧
        PlayEffect("EUI_GameP_08");//手势：点击这里帮助格格吧
    }

    void OnButtonClick(GameObject go)
    {
        // Presses are accepted only from the hit button and only while no press is being handled.
        if (go == mBtnHit.gameObject && mIsClick == false)
        {
            mIsClick = true;
            SetUIInfo();
        }
    }

    /// <summary>
    /// 设置进度度，每次点击相当点击1-3次，追加动画播放
    /// </summary>
    void SetUIInfo()
    {
        if (!mProcessObj.activeSelf)
            mProcessObj.SetActive(true);

        SEHAudioManager.Instance.PlayAudio("beat", false, true, AudioType.Sound);       //幽灵点击声
        mClickCount++;
        // Float division gives the bar fraction, for example 3 of 10 hits gives 0.3.
        float processTemp = (float)mClickCount / (float)mClickTotal;
        mFillImg.image.fillAmount = processTemp;

        // Playeffect
        if (!mListStars[0].pIsShow && mClickCount >= ConfigDataT<RCAIAwardData>.dataMap[mIndex].lowLevel)
        {
            // Each threshold is checked on its own and guarded by the star's shown state, so each
            // star fires once. One press can cross several thresholds, leaving mCurLevel at the
            // highest one crossed.
            PlayEffect("EUI_GameP_010", "1");
            mListStars[0].Show();
            mCurLevel = 1;
            SEHAudioManager.Instance.PlayAudio("star_1", false, true, AudioType.Sound);
        }
        if (!mListStars[1].pIsShow && mClickCount >= ConfigDataT<RCAIAwardData>.dataMap[mIndex].middleLevel)
        {
            PlayEffect("EUI_GameP_010", "2");
            mListStars[1].Show();
            mCurLevel = 2;
            SEHAudioManager.Instance.PlayAudio("star_2", false, true, AudioType.Sound);
        }
        if (!mListStars[2].pIsShow && mClickCount >= ConfigDataT<RCAIAwardData>.dataMap[mIndex].highLevel)
        {
            PlayEffect("EUI_GameP_010", "3");
            mListStars[2].Show();
            mCurLevel = 3;
            SEHAudioManager.Instance.PlayAudio("star_3", false, true, AudioType.Sound);
        }

        // For example, with maxHit 10 the tenth press ends the round; earlier presses re-enable
        // clicking.
        if (mClickCount >= mClickTotal)
        {
            HideProcess();
        }
        else
            mIsClick = false;
    }

    /// <summary>
    /// Ends the round. It marks it finished so a later HitAIEventDone does nothing, hides the bar
    /// and button, grants the reward, and stops the guide and star effects.
    /// </summary>
    void HideProcess()
    {
        if (!mIsFinishEvent)
            mIsFinishEvent = true;
        mProcessObj.SetActive(false);
        mBtnHit.Hide();

        DisPlayAward();

        HideEffect("EUI_GameP_010");
        HideEffect("EUI_GameP_09");
        HideEffect("EUI_GameP_08");
    }

    void DisPlayAward()
    {
        // Picks the highest tier the count has reached. With thresholds 3, 6 and 9 and a count of
        // 7, the middle items are used. Below the low threshold nothing is granted and the panel
        // hides at once.
        if (mClickCount >= ConfigDataT<RCAIAwardData>.dataMap[mIndex].lowLevel)
        {
            Dictionary<int, int> data = ConfigDataT<RCAIAwardData>.dataMap[mIndex].lowItem;

            if (mClickCount >= ConfigDataT<RCAIAwardData>.dataMap[mIndex].middleLevel)
            {
                data = ConfigDataT<RCAIAwardData>.dataMap[mIndex].middleItem;
            }

            if (mClickCount >= ConfigDataT<RCAIAwardData>.dataMap[mIndex].highLevel)
            {
                data = ConfigDataT<RCAIAwardData>.dataMap[mIndex].highItem;
            }

            foreach (KeyValuePair<int, int> item in data)
            {
                // Only keys 20004 and 20005 add to the panel's coin and diamond totals; other keys
                // are displayed but not added here.
                switch (item.Key)
                {
                    case 20004:
                        mGamePanel.pTaskCoin += item.Value;
                        break;
                    case 20005:
                        mGamePanel.pTaskDiamond += item.Value;
                        break;
                }
            }
            // Totals are added immediately, while the display runs over time in the coroutine.
            StartCoroutine(DealyInitAward(data));
        }
        else
        {
            HideAIInfo(false);
        }
    }

    // 1 delay render 2 delay show and play effect 3 regist end event
    IEnumerator DealyInitAward(Dictionary<int, int> temp)
    {
        // Waits one physics step, then plays one sub-effect per earned star and pauses two seconds
        // before the items appear.
        yield return new WaitForFixedUpdate();
        // 播放限制动画
        PlayEffect("EUI_GameP_011", mCurLevel.ToString());
        yield return new WaitForSeconds(2f);
        int listCount = 0;
        foreach (KeyValuePair<int, int> item in temp)
        {
            // Grows the slot list when the tier has more items than existing slots.
            if (listCount >= mAwardList.Count)
                mAwardList.Add(AddElement<UIImageTextDot>(mOriginObj, "Award" + listCount));
            mAwardList[listCount].refresh(PATH, item.Key, item.Value.ToString(), true);
            GameObject tweenUIObj = mAwardList[listCount].gameObject;
            tweenUIObj.SetActive(true);
            UITweenPosition tempUIPos = tweenUIObj.GetComponent<UITweenPosition>();
            // Every item except the last hides itself when its tween ends; the last calls Finish,
            // which closes the panel.
            if (listCount < temp.Count - 1)
                tempUIPos.AddOnFinished(HideAwardItem);
            else
                tempUIPos.AddOnFinished(Finish);

            listCount++;

            // Staggers the items 0.9 seconds apart.
            yield return new WaitForSeconds(0.9f);
        }
    }

    void HideAwardItem(UITweenerBase ui)
    {
        // Clears handlers so a reused slot does not collect extra callbacks across rounds.
        ui.RemoveAllOnFinished();
        ui.gameObject.SetActive(false);
    }
    void Finish(UITweenerBase ui)
    {
        ui.RemoveAllOnFinished();
        ui.gameObject.SetActive(false);
        HideAIInfo();
    }
     
    /// <summary>
    /// Hide runs OnHide, which fires the callback with true.
    /// </summary>
    void HideAIInfo(bool isFinish = true)
    {
        Hide();
    }
    #endregion

    #region Plugin Function
    /// <summary>
    /// Finds the named effect under the effect root. EUI_GameP_09 and EUI_GameP_08 are turned off
    /// and on to restart them. EUI_GameP_010 also activates the child named by org ("1" to "3").
    /// EUI_GameP_011 activates its first N children, where org parses to N, so org must be an
    /// integer no larger than the child count.
    /// </summary>
    public void PlayEffect(string name,string org = "")
    {
        GameObject effObj = null;
        switch (name)
        {
            case "EUI_GameP_09":
                effObj = mEffetTrans.FindChild(name).gameObject;
                if (effObj != null)
                {
                    effObj.SetActive(false);
                    effObj.SetActive(true);
                }
                break;
            case "EUI_GameP_010":
                effObj = mEffetTrans.FindChild(name).gameObject;
                if (effObj != null)
                {
                    effObj.SetActive(true);
                    switch (org)
                    {
                        case "1":
                        case "2":
                        case "3":
                            effObj.transform.FindChild(org).gameObject.SetActive(true);
                            break;
                    }
                }
                break;
            case "EUI_GameP_011":
                effObj = mEffetTrans.FindChild(name).gameObject;
                if (effObj != null)
                {
                    effObj.SetActive(true);
                    int count = int.Parse(org);
                    for (int i = 0, max = count; i < max; i++)
                    {
                        effObj.transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
                break;
            case "EUI_GameP_08": 
                effObj = mEffetTrans.FindChild(name).gameObject;
                if (effObj != null)
                {
                    effObj.SetActive(false);
                    effObj.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Deactivates the whole effect object for the three names listed; the star sub-effects are
    /// reset separately in ResetUIInfo.
    /// </summary>
    public void HideEffect(string name)
    {
        GameObject effObj = null;
        switch (name)
        {
            case "EUI_GameP_09":
                effObj = mEffetTrans.FindChild(name).gameObject;
                if (effObj != null)
                {
                    effObj.SetActive(false);
                }
                break;
            case "EUI_GameP_010":
                effObj = mEffetTrans.FindChild(name).gameObject;
                if (effObj != null)
                {
                    effObj.SetActive(false);
                }
                break;
            case "EUI_GameP_08":
                effObj = mEffetTrans.FindChild(name).gameObject;
                if (effObj != null)
                {
                    effObj.SetActive(false);
                }
                break;
        }
    }
    #endregion
}
