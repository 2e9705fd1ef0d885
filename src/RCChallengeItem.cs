/*
 * Drives one challenge card in the challenge list through a per-challenge state stored in the
 * player's challengeNumList: 0 before the card opens, 1 playable, 2 reward ready, 3 waiting on a
 * countdown. RefreshUI opens the card and picks sprites from that state. ButtonClick starts the
 * level or pays the reward. Update polls the matching countdown in ActivityOnlineCtl and returns
 * the state to 1 once it runs out. Challenge ids start at 1, so every player array is read at
 * ChallengeId - 1, while the config maps are keyed by ChallengeId itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class RCChallengeItem : UIElement 
{

    private UIImage NameImg;                      

    private UIText PropNum;                                              
    private UIText ScoreNum;                                            
    private UIImage FinishBg;                                             
    private UIButton mBtnChallenge;

    private UIImage ChallengeImg;
    private UIImage Bg;
    private List<UIImage> propImgList = new List<UIImage>();
    private int ChallengeId;
    /// <summary>
    /// The main and challenge panels are fetched once in OnCreate; BeginLevel uses both.
    /// </summary>
    RCMainPanel mMainPanel;
    RCChallengePanel mChallengePanel;
    private UIText MaxScore;
    private GameObject PropObject;

    private UIText mChallengeTime;
    private UIImage mChallengeTimer;

    /// <summary>
    /// Public so that RCChallengePanel can set its scale to zero before the entry tween.
    /// </summary>
    public UIImage Common;

    RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        mMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>() as RCMainPanel;
        mChallengePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCChallengePanel>() as RCChallengePanel;
        NameImg = GetElement<UIImage>("Common/ChallengeName");
        PropNum = GetElement<UIText>("Common/ChallengeInfo/PassInfo/PropNum");
        ScoreNum = GetElement<UIText>("Common/ChallengeInfo/BestScore/Score");
        FinishBg = GetElement<UIImage>("Common/FinishBG");
        mBtnChallenge = GetElement<UIButton>("Common/mBtnChallenge");
        mBtnChallenge.OnBindEventClick(ButtonClick);
        ChallengeImg = GetElement<UIImage>("Common/mBtnChallenge/Image");
        Bg = GetElement<UIImage>("Common/ChallengeImg");
        MaxScore = GetElement<UIText>("Common/ChallengeInfo/BestScore/Score");
        PropObject = this.transform.FindChild("Common/ChallengeInfo/PassInfo/Prop/prop").gameObject;
        mChallengeTime = GetElement<UIText>("Common/ChallengeTimer/Text");
        mChallengeTimer = GetElement<UIImage>("Common/ChallengeTimer");

        // The prop template stays hidden; initProp clones visible copies from it.
        PropObject.gameObject.SetActive(false);

        Common = GetElement<UIImage>("Common");
    }

    public void initItem(int challengeId)
    {
        ChallengeId = challengeId;
        // Name and background sprites are chosen by id, as tz_ and Bg_ followed by the challenge
        // id.
        NameImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChallengePanel/{0}", string.Format("tz_{0}", challengeId))));
        Bg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChallengePanel/{0}", string.Format("Bg_{0}", challengeId))));
        // initProp must run first, because RefreshUI sets a sprite on each propImgList entry by
        // index.
        initProp();
        RefreshUI();
        
    }
    /// <summary>
    /// State 1 starts the level and resets that challenge's timer to its full count. State 2 pays
    /// out the reward and moves to state 3. Any other state, or a card not open yet, only shows a tip.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (pd.challengeNumList[ChallengeId - 1] == 1)
        {
            BeginLevel();
            SEHGameData.Instance.IsClickMainPanelBtn = false;
            // Restarts this challenge's countdown at its full count in ActivityOnlineCtl. Id 1
            // maps to the unsuffixed fields and ids 2 to 5 map to the suffixes 1 to 4. Any other
            // id resets nothing.
            if (ChallengeId == 1)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime = MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTotalCount;
            }
            else if (ChallengeId == 2)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime1 = MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTotalCount1;
            }
            else if (ChallengeId == 3)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime2 = MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTotalCount2;
            }
            else if (ChallengeId == 4)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime3 = MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTotalCount3;
            }
            else if (ChallengeId == 5)
            {
                MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime4 = MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTotalCount4;
            }
        }
        // only an open card (FinishBg shown) pays: a level pass marks its map's card before it opens
        else if (pd.challengeNumList[ChallengeId - 1] == 2 && FinishBg.pIsShow)
        {
            // Pays the reward dictionary of this challenge's ChallengeData row.
            Dictionary<int, int> tempDict = ConfigDataT<ChallengeData>.dataMap[ChallengeId].getItem;
            foreach (KeyValuePair<int, int> kv in tempDict)
            {
                // Reward items 20033, 20034 and 20035 are stored through SaveEgg with 1, 2 and 3
                // instead of AddAll. Every other id is added with its count.
                if (kv.Key == 20033)
                {
                    pd.SaveEgg(1);
                }
                else if (kv.Key == 20034)
                {
                    pd.SaveEgg(2);
                }
                else if (kv.Key == 20035)
                {
                    pd.SaveEgg(3);
                }
                else
                {
                    pd.AddAll(kv.Key, kv.Value);
                }
            }
            ShowRCGetPanel mShow = new ShowRCGetPanel();
            // The popup shows the same dictionary that was just applied.
            mShow.Init(tempDict, string.Empty, "Title", null, null);
            // State 3 makes RefreshUI swap the button for the countdown display.
            pd.challengeNumList[ChallengeId - 1] = 3;
            RefreshUI();
        }
        else
        {
            UIManager.Instance.ShowTip(null,null,EnumDataDef.TipType.Confirm,"对应地图开通后即可参与挑战");
        }
    }

    private void initProp()
    {
        for (int i = 0; i < ConfigDataT<ChallengeData>.dataMap[ChallengeId].getType.Count; i++)
        {
            // One image per getType entry, named item0, item1 and so on, in the same order
            // RefreshUI reads them.
            propImgList.Add(AddElement<UIImage>(PropObject, string.Format("item{0}", i)));
            propImgList[i].gameObject.SetActive(true);
        }

    }

    private void RefreshUI()
    {
        // The card opens when this map's level equals its configured maximum. For every challenge
        // except 1, it also opens as soon as the map is unlocked, so challenge 1 opens only
        // through the level check.
        if (pd.pMapLevel[ChallengeId - 1] == ConfigDataT<MapData>.dataMap[ChallengeId].mapMaxLevel || (pd.isUnlockMap(ChallengeId) && ChallengeId != 1))
        {
            FinishBg.Show();
            if (pd.challengeNumList[ChallengeId-1] == 0)
            {
                // A newly opened card moves from state 0 to 1, so it is playable the first time it
                // is seen open.
                pd.challengeNumList[ChallengeId-1] = 1;
            }
            if (pd.challengeNumList[ChallengeId-1] == 1)
            {
                mBtnChallenge.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "anniu_1")));
                ChallengeImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChallengePanel/{0}", "tz_10")));
                mChallengeTimer.Hide();
                mBtnChallenge.Show();
            }
            else if(pd.challengeNumList[ChallengeId - 1] == 2)
            {
                mBtnChallenge.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "anniu_2")));
                ChallengeImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChallengePanel/{0}", "tz_9")));
                mChallengeTimer.Hide();
                mBtnChallenge.Show();
            }
            else if(pd.challengeNumList[ChallengeId - 1] == 3)
            {
                // In state 3 the button is hidden and the countdown is shown; Update brings the
                // button back when the timer runs out.
                mBtnChallenge.Hide();
                mChallengeTimer.Show();

            }
            
        }
        else
        {
            // A closed card hides the timer and the open background and shows the locked button
            // sprites, leaving its stored state untouched.
            mChallengeTimer.Hide();
            FinishBg.Hide();
            mBtnChallenge.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "anniu_4")));
            ChallengeImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChallengePanel/{0}", "tz_11")));


        }
        MaxScore.SetText(pd.MapMaxScore[ChallengeId - 1].ToString());

        // PropNum shows the configured reward amount from ChallengeData, not a player count.
        PropNum.SetText(ConfigDataT<ChallengeData>.dataMap[ChallengeId].getNum.ToString());
        
        for (int i = 0; i < ConfigDataT<ChallengeData>.dataMap[ChallengeId].getType.Count; i++)
        {
            propImgList[i].SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", ConfigDataT<ChallengeData>.dataMap[ChallengeId].getType[i])));
        }




    }
    private void BeginLevel() 
    {
        // MapId is set before the null check, so it changes even when the level does not start.
        pd.MapId = ChallengeId;
        SEHAudioManager.Instance.PlayAudio("playgame");
        if (mMainPanel == null)
            return;
        SceneSectionManager.Instance.StartGamePre(ChallengeId);//开始游戏之前做的一些业务

        mMainPanel.BtnStart_Func();
        pd.pCurSelectLevel = ChallengeId;
        mChallengePanel.Hide();
        // Logs the level selection with value 1; OnHide logs the same event with value 2.
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "1");
    }

    protected override void OnShow()
    {
        // OnShow and OnHide forward to the base Show and Hide.
        base.Show();
    }
    protected override void OnHide()
    {
        base.Hide();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "2");
    }

    /// <summary>
    /// Runs every frame. Each branch reads a different ActivityOnlineCtl pair: id 1 uses the
    /// unsuffixed pChallengeTime and mChallengeTime, and ids 2 to 5 use the suffixes 1 to 4. The
    /// text is built from the p value, while the m value decides whether the countdown is still
    /// running.
    /// </summary>
    private void Update()
    {
        if (ChallengeId == 1)
        {
            if (mChallengeTime != null && pd != null)
            {
                // Splits seconds into hours, total minutes and seconds. 1500 gives 0, 25 and 0,
                // shown as 00:25:00. Minutes above 60 wrap within the hour, so 4200 gives hour 1
                // and minutes 70, shown as 01:10:00.
                int hour = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime / 3600);
                int min = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime / 60);
                int second = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime % 60);
                string hour_1 = hour < 10 ? "0" + hour : hour.ToString();
                string min_1=null;
                if (min < 10)
                {
                    min_1 = "0" + min;
                }else if (min > 60)
                {
                     min_1 = (min % 60).ToString();
                }
                else
                {
                    min_1 = min.ToString();
                }
                string second_1 = second < 10 ? "0" + second : second.ToString();
                // Once the countdown is at or below zero, the card returns to state 1 and its
                // button is shown again. This repeats every frame for as long as the value stays
                // there.
                if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime > 0)
                {
                    mChallengeTime.SetText(hour_1 + ":" + min_1 + ":" + second_1);
                }
                else
                {
                    pd.challengeNumList[ChallengeId - 1] = 1;
                    mBtnChallenge.Show();

                }
            }
        }
        else if (ChallengeId == 2)
        {
            // Same as challenge 1, using the pChallengeTime1 and mChallengeTime1 pair.
            if (mChallengeTime != null && pd != null)
            {
                int hour = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime1 / 3600);
                int min = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime1 / 60);
                int second = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime1 % 60);
                string hour_1 = hour < 10 ? "0" + hour : hour.ToString();
                string min_1=null;
                if (min < 10)
                {
                    min_1 = "0" + min;
                }else if (min > 60)
                {
                     min_1 = (min % 60).ToString();
                }
                else
                {
                    min_1 = min.ToString();
                }
                string second_1 = second < 10 ? "0" + second : second.ToString();

                if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime1 > 0)
                {
                    mChallengeTime.SetText(hour_1 + ":" + min_1 + ":" + second_1);

                }
                else
                {
                    pd.challengeNumList[ChallengeId - 1] = 1;
                    mBtnChallenge.Show();

                }
            }
        }
        else if (ChallengeId == 3)
        {
            // Same as challenge 1, using the fields suffixed 2.
            if (mChallengeTime != null && pd != null)
            {
                int hour = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime2 / 3600);
                int min = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime2 / 60);
                int second = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime2 % 60);
                string hour_1 = hour < 10 ? "0" + hour : hour.ToString();
                string min_1=null;
                if (min < 10)
                {
                    min_1 = "0" + min;
                }else if (min > 60)
                {
                     min_1 = (min % 60).ToString();
                }
                else
                {
                    min_1 = min.ToString();
                }
                string second_1 = second < 10 ? "0" + second : second.ToString();
                if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime2 > 0)
                {
                    mChallengeTime.SetText(hour_1 + ":" + min_1 + ":" + second_1);
                }
                else
                {
                    pd.challengeNumList[ChallengeId - 1] = 1;
                    mBtnChallenge.Show();

                }
            }
        }
        else if (ChallengeId == 4)
        {
            // Same as challenge 1, using the fields suffixed 3.
            if (mChallengeTime != null && pd != null)
            {
                int hour = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime3 / 3600);
                int min = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime3 / 60);
                int second = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime3 % 60);
                string hour_1 = hour < 10 ? "0" + hour : hour.ToString();
                string min_1=null;
                if (min < 10)
                {
                    min_1 = "0" + min;
                }else if (min > 60)
                {
                     min_1 = (min % 60).ToString();
                }
                else
                {
                    min_1 = min.ToString();
                }
                string second_1 = second < 10 ? "0" + second : second.ToString();
                if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime3 > 0)
                {
                    mChallengeTime.SetText(hour_1 + ":" + min_1 + ":" + second_1);
                }
                else
                {
                    pd.challengeNumList[ChallengeId - 1] = 1;
                    mBtnChallenge.Show();

                }
            }
        }
        else if (ChallengeId == 5)
        {
            // Same as challenge 1, using the fields suffixed 4.
            if (mChallengeTime != null && pd != null)
            {
                int hour = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime4 / 3600);
                int min = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime4 / 60);
                int second = (int)(MonoSingleton<ActivityOnlineCtl>.Instance.pChallengeTime4 % 60);
                string hour_1 = hour < 10 ? "0" + hour : hour.ToString();
                string min_1=null;
                if (min < 10)
                {
                    min_1 = "0" + min;
                }else if (min > 60)
                {
                     min_1 = (min % 60).ToString();
                }
                else
                {
                    min_1 = min.ToString();
                }
                string second_1 = second < 10 ? "0" + second : second.ToString();
                if (MonoSingleton<ActivityOnlineCtl>.Instance.mChallengeTime4 > 0)
                {
                    mChallengeTime.SetText(hour_1 + ":" + min_1 + ":" + second_1);
                }
                else
                {
                    pd.challengeNumList[ChallengeId - 1] = 1;
                    mBtnChallenge.Show();

                }
            }
        }
    }
 }
