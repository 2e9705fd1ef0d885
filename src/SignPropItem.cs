/*
 * Draws one row of the seven-day sign list and lets the player claim it directly. InitItem maps
 * the slot to a config day, moving to days 8–14 once pSignCount exceeds 7. It marks claimed slots,
 * shows the claim button and effects on today's slot only while RCSignPanel.IsCanSign() is true,
 * and adds one icon per getItem reward. LiQuClick stores the time, grants the rewards, opens a
 * reward panel and raises pSignCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UGUI;

public class SignPropItem : UIElement
{
    private const string SIGNPATH = "Image/RCat/RCSignPanel/{0}";
    private UIImage Day;
    private GameObject PropItem;
    /// <summary>
    /// Key into ConfigDataT&lt;RCSignData&gt;.dataMap for this row.
    /// </summary>
    private int dayId;
    private UIButton mBtnLiQu;
    private UIImage LiQuBg;
    private RCPlayerData pd = RCPlayerData.Instance;
    private RCSignPanel mSignPanel;
    
    private UIImage HadImg;
    private UIImage FinishBg;
    private UIImage FinishBgDay7;
    private UIImage Day7;
    private UIImage Day7LiQuBg;
    private UIImage DayPropPic;
    private UIImage DayPic;
    private GameObject Effect;
    private GameObject Effect2;

    protected override void OnCreate()
    {
        Day7 = GetElement<UIImage>("Prop1/Day7");
        Day7LiQuBg = GetElement<UIImage>("Prop1/Day7/LiQuBg");
        FinishBgDay7 = GetElement<UIImage>("Prop1/Day7/FinishBg");
        DayPic = GetElement<UIImage>("Prop1/PropBg");
        DayPropPic = GetElement<UIImage>("Prop1/PropList");
        this.PropItem = transform.FindChild("Prop1/PropList/Prop").gameObject;
        this.PropItem.gameObject.SetActive(false);
        LiQuBg = GetElement<UIImage>("Prop1/LiQuBg");
        HadImg = GetElement<UIImage>("Prop1/Had");
        Day = GetElement<UIImage>("Prop1/Day");
        mBtnLiQu = GetElement<UIButton>("Prop1/liqu");
        mBtnLiQu.OnBindEventClick(LiQuClick);
        FinishBg = GetElement<UIImage>("Prop1/FinishBg");
        Effect = transform.FindChild("Prop1/EUI_signpanel_effect").gameObject;
        Effect.SetActive(false);
        Effect2 = transform.FindChild("Prop1/Day7/EUI_signpanel_effect2").gameObject;
        Effect2.SetActive(false);
    }

    /// <summary>
    /// 调整第七天的位置
    /// </summary>
    /// <param name="day"></param>
    private void setDayPicPos(int day)
    {
        // Day 7 switches to the Day7 layout and moves HadImg to its position. Every other day
        // restores the normal layout and positions.
        if (day == 7)
        {
            Day.Hide();
            Day7.Show();
            DayPic.Hide();
            DayPropPic.Hide();
            HadImg.transform.localPosition = new Vector3(311, -497, 0);
        }
        else
        {
            Day.Show();
            DayPic.Show();
            Day7.Hide();
            DayPropPic.Show();
			DayPropPic.transform.localPosition = new Vector3(0f,-18f,0f);
            HadImg.transform.localPosition = new Vector3(72, -37, 0);
        }
    }

    /// <summary>
    /// 初始化签到信息
    /// </summary>
    /// <param name="day"></param>
    public void InitItem(int day)
    {
        // Once the count exceeds 7, slots map to days 8–14. For example, count 9 makes slot 3 day
        // 10.
        if (pd.pSignCount > 7)
        {
            dayId = day + 7;
        }
        else
        {
            dayId = day;
        }

        // A slot shows as unclaimed when count % 7 is non-zero and at most day, or when day 7
        // meets a count that is a multiple of 7. With count 3, slots 3–7 are clear and slots 1–2
        // show the claimed mark.
        if ((pd.pSignCount % 7 <= day && pd.pSignCount % 7 != 0) || (pd.pSignCount % 7 == 0 && day == 7))
        {
            HadImg.Hide();
            FinishBg.Hide();
        }
        else
        {
            HadImg.Show();
            FinishBg.Show();
        }
        initProp();
        // The sign panel page is fetched only to ask whether signing is allowed today.
        mSignPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCSignPanel>();
        // Today's slot is count % 7, or slot 7 when the count is a multiple of 7; count 3 selects
        // slot 3.
        if (pd.pSignCount % 7 == day || (pd.pSignCount % 7 == 0 && day == 7))
        {
            if (mSignPanel.IsCanSign())
            {
                mBtnLiQu.Show();
                Effect.SetActive(true);
                // Slot 7 uses Effect2 and its own background; other slots use Effect.
                if (day == 7)
                {
                    Day7LiQuBg.Show();
                    Effect2.SetActive(true);
                    Effect.SetActive(false);
                }
                else
                {
                    Day7LiQuBg.Hide();
                    Effect.SetActive(true);
                    Effect2.SetActive(false);
                }
            }
            else
            {
                LiQuBg.Hide();
                Effect.SetActive(false);
                mBtnLiQu.Hide();
                Day7LiQuBg.Hide();
            }

        }
        else
        {
            mBtnLiQu.Hide();
            Effect.SetActive(false);
        }


        Day.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SIGNPATH, day)));

        setDayPicPos(day);
    }

    private void initProp()
    {


        // Rewards are copied into parallel key and amount lists in enumeration order, and each
        // gets an icon named Item0, Item1 and so on.
        Dictionary<int, int> dic = ConfigDataT<RCSignData>.dataMap[dayId].getItem;
        
        List<int> keyList = new List<int>();
        List<int> valueList = new List<int>();
        foreach (var item in dic)
        {
            keyList.Add(item.Key);
            valueList.Add(item.Value);
        }

        for (int i = 0; i < keyList.Count; ++i)
        {
            PropImgItem roleItem = null;
            roleItem = this.AddElement<PropImgItem>(this.PropItem, string.Format("Item{0}", i));
            roleItem.initImgItem(keyList[i], valueList[i]);
            roleItem.Show();
        }

    }

    private void LiQuClick(GameObject go)
    {
        if (go == mBtnLiQu.gameObject)
        {
            pd.pPreSignDate = System.DateTime.Now.ToString();
            Dictionary<int, int> itemDic = ConfigDataT<RCSignData>.dataMap[dayId].getItem;
            foreach (var item in itemDic)
            {
                // Prop ids 20033–20035 also call SaveEgg with 1, 2 or 3 before AddAll. Prop id
                // 20036 also calls GetUnLockCloth after AddAll.
                if (item.Key == 20033)
                {
                    pd.SaveEgg(1);
                }
                else if (item.Key == 20034)
                {
                    pd.SaveEgg(2);
                }
                else if (item.Key == 20035)
                {
                    pd.SaveEgg(3);
                }

                pd.AddAll(item.Key, item.Value);
                if (item.Key == 20036)
                {
                    pd.GetUnLockCloth(1101,5);
                }
            }
            ShowRCGetPanel _dl = new ShowRCGetPanel();
            _dl.Init(itemDic, string.Empty, "hdjl", null, (flag) =>
            {
            });
            // The count is raised only after dayId has been used to grant rewards.
            pd.pSignCount++;
            mBtnLiQu.Hide();
            Day7LiQuBg.Hide();
            Effect.SetActive(false);
            Effect2.SetActive(false);
            HadImg.Show();
            // dayId is 7 only while the count was at most 7 during InitItem. In the second week
            // the last slot has dayId 14 and takes the normal FinishBg path.
            if (dayId == 7)
            {
                FinishBg.Hide();
                FinishBgDay7.Show();
            }
            else
            {
                FinishBg.Show();
                FinishBgDay7.Hide();
            }
            SingletonNoMono<SystemCaller>.Instance.OnEvent("SignPanel", "Day", dayId.ToString());
        }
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
