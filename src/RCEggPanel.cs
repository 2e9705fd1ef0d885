/*
 * Runs the pet-egg panel: it shows the eggs the player holds, a paid hatch timer and a free-egg
 * timer, and turns button clicks into changes on the player data, the online-activity timers and
 * other panels. OnCreate looks up every widget once and sends every button to OnButtonClick.
 * OnShow resets the tweens and refreshes state. Update then runs each frame: it rebuilds the timer
 * labels and the current price tier, and re-applies the button visibility from the EggLq and
 * FreeEggLq flags. Most actions that hand out an egg show RCGetBoxPanel and hide this panel, and
 * OnHide then returns control to the main panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UGUI;

public class RCEggPanel : UIBoxBase
{
    /// <summary>
    /// Format for sprite paths; setEggImage fills the placeholder with "egg_" plus the egg id, so
    /// id 2 becomes "Image/RCat/RCEggPanel/egg_2".
    /// </summary>
    private const string PATH = "Image/RCat/RCEggPanel/{0}";
    public UIImage Mask;
    public UIImage Top;
    public UIImage Bg;
    public UIImage ChooseEggBg;
    private UICoinDiamond mUICoinDiamond;
    private UIButton CloseBtn;
    private UIButton mBtnFreeEgg;
    private UIButton mBtnCostEgg;
    private UIImage Egg1;
    private UIImage Egg2;
    private UIImage Egg3;
    private UIImage Egg4;
    private UIImage EggPic2;
    private UIImage EggPic3;
    private UIImage EggPic4;
    private UIText OpenEggTime;
    private UIText OpenFreeEggTime;
    private UIText OpenFreeEgg;
    /// <summary>
    /// Whole minutes left on the egg timer, written near the end of Update; openEggTime and the
    /// open button read the value stored on the previous frame.
    /// </summary>
    private int EggTimeMin;
    private UIImage CostProp;
    private UIText CostPropNum;

    private UIText HightCostPropNum;
    private UIImage HightCostProp;

    private UIImage EggTimeImage;
    private UIButton mBtnOpen;
    private UIButton mBtnIncubation;
    private UIButton mBtnAddPet;
    private UIButton mBtnAddEgg;
    private UIButton FreemBtnOpenBtn;
    private UIButton mBtnBuyEgg;


    private string str;
    private int i;

    private GameObject Effect;

    private UIImage OpenStarTime;

    private UIButton Diamondpuls;
    private UIButton Coinpuls;

    /// <summary>
    /// Cached once when the panel object is built, so every method works on the same player-data
    /// instance.
    /// </summary>
    private RCPlayerData pd = RCPlayerData.Instance;
    /// <summary>
    /// EggList and EggPicList run in parallel: index i is the slot for pEggList[i]. EggList is the
    /// slot shown or hidden, and EggPicList is the image whose sprite is replaced.
    /// </summary>
    private List<UIImage> EggList = new List<UIImage>();
    private List<UIImage> EggPicList = new List<UIImage>();
    private List<int> ListNum = new List<int>();

    /// <summary>
    /// Delay in seconds before Hide runs after the close tween starts, so the slide-out animation
    /// can play.
    /// </summary>
    private float HideTime = 0.3f;

    protected override void OnCreate()
    {
        #region 背景图
        Mask = GetElement<UIImage>("Mask");
        Top = GetElement<UIImage>("Top");

        Bg = GetElement<UIImage>("Mask/EggBg/Bg");
        ChooseEggBg = GetElement<UIImage>("Mask/ChooseEgg");
        #endregion

        #region UI通用
        mUICoinDiamond = GetElement<UICoinDiamond>("Top/UICoinDiamond");
        #endregion

        #region 按钮
        mBtnAddPet = GetElement<UIButton>("Mask/AddPet");
        mBtnAddPet.OnBindEventClick(OnButtonClick);

        mBtnAddEgg = GetElement<UIButton>("Mask/AddEgg");
        mBtnAddEgg.OnBindEventClick(OnButtonClick);

        CostProp = GetElement<UIImage>("Mask/EggBg/OpenBtn/prop"); 
        CostPropNum = GetElement<UIText>("Mask/EggBg/OpenBtn/prop/prop/Num");

        HightCostPropNum = GetElement<UIText>("Mask/ChooseEgg/mBtnEgg/Image/Text");
        HightCostProp = GetElement<UIImage>("Mask/ChooseEgg/mBtnEgg/Image");

        CloseBtn = GetElement<UIButton>("Top/closeBtn");
        CloseBtn.OnBindEventClick(OnButtonClick);
        mBtnOpen = GetElement<UIButton>("Mask/EggBg/OpenBtn");
        mBtnOpen.OnBindEventClick(OnButtonClick);

        mBtnIncubation = GetElement<UIButton>("Mask/EggBg/Incubation");
        mBtnIncubation.OnBindEventClick(OnButtonClick);

        mBtnFreeEgg = GetElement<UIButton>("Mask/ChooseEgg/mBtnFreeEgg");
        mBtnFreeEgg.OnBindEventClick(OnButtonClick);

        FreemBtnOpenBtn = GetElement<UIButton>("Mask/ChooseEgg/FreemBtnOpenBtn");
        FreemBtnOpenBtn.OnBindEventClick(OnButtonClick);

        mBtnCostEgg = GetElement<UIButton>("Mask/ChooseEgg/mBtnEgg");
        mBtnCostEgg.OnBindEventClick(OnButtonClick);

        mBtnBuyEgg = GetElement<UIButton>("Mask/BuyEgg");
        mBtnBuyEgg.OnBindEventClick(OnButtonClick);
        #endregion

        #region 蛋图片
        // The first slot has no separate picture child, so the same image goes into both lists and
        // is both toggled and re-sprited.
        Egg1 = GetElement<UIImage>("Mask/EggBg/EUI_eggpanel_glow/EggICONBg/Image");
        EggList.Add(Egg1);
        EggPicList.Add(Egg1);
        Egg2 = GetElement<UIImage>("Mask/EggBg/Bg/Egg1/Image");
        EggPic2 = GetElement<UIImage>("Mask/EggBg/Bg/Egg1/Image/Image");
        EggList.Add(Egg2);
        EggPicList.Add(EggPic2);
        Egg3 = GetElement<UIImage>("Mask/EggBg/Bg/Egg2/Image");
        EggPic3 = GetElement<UIImage>("Mask/EggBg/Bg/Egg2/Image/Image");
        EggList.Add(Egg3);
        EggPicList.Add(EggPic3);
        Egg4 = GetElement<UIImage>("Mask/EggBg/Bg/Egg3/Image");
        EggPic4 = GetElement<UIImage>("Mask/EggBg/Bg/Egg3/Image/Image");
        EggList.Add(Egg4);
        EggPicList.Add(EggPic4);
        #endregion

        OpenEggTime = GetElement<UIText>("Mask/EggBg/OpenTime/Text");
        OpenStarTime = GetElement<UIImage>("Mask/EggBg/OpenStarTime");

        OpenFreeEggTime = GetElement<UIText>("Mask/ChooseEgg/FreeEgg/Time/Text");
        OpenFreeEgg = GetElement<UIText>("Mask/ChooseEgg/FreeEgg/Time");

        EggTimeImage = GetElement<UIImage>("Mask/EggBg/OpenTime");
        // Found through the transform, not GetElement, because setEggImage needs raw children 1
        // and 3 of this object.
        Effect = transform.FindChild("Mask/EggBg/EUI_eggpanel_glow").gameObject;

        Diamondpuls = GetElement<UIButton>("Top/Diamondpuls");
        Diamondpuls.OnBindEventClick(OnButtonClick);

        Coinpuls = GetElement<UIButton>("Top/Coinpuls");
        Coinpuls.OnBindEventClick(OnButtonClick);
    }
    //不消耗道具
    private void OpenEgg()
    {
        // Reads index 0 without a count check, so pEggList must hold at least one egg before this
        // runs.
        pd.eggTypeId = pd.pEggList[0];
        #region 更新状态
        pd.EggLq = 0;
        mBtnOpen.Hide();
        EggTimeImage.Hide();
        OpenStarTime.Show();
        #endregion
        // Restarts the hatch countdown from its full length for the next egg.
        ActivityOnlineCtl.Instance.mEggTime = ActivityOnlineCtl.Instance.mEggTotalCount;
        // An egg with id 3 at the front refreshes the slot images before the reward panel opens.
        // Other ids instead set the incubation button from whether any egg remains.
        if (pd.pEggList[0] == 3)
        {
            setEggImage();
            RCGetBoxPanel GetBoxPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel>(null, null);
            if (GetBoxPanel != null)
            {
                GetBoxPanel.Show();
            }
        }
        else
        {
            if (pd.pEggList.Count != 0)
            {
                mBtnIncubation.Show();
            }
            else
            {
                mBtnIncubation.Hide();
            }
            RCGetBoxPanel GetBoxPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel>(null, null);
            if (GetBoxPanel != null)
            {
                GetBoxPanel.Show();
            }
        }
        // Every path ends by hiding this panel, which runs OnHide and goes back to the main panel.
        Hide();
    }
    //购买蛋部分
    private void buyEgg()
    {
        // The buy button appears only when the player holds no eggs at all.
        if (pd.pEggList.Count == 0)
        {
            mBtnBuyEgg.Show();
        }
        else
        {
            mBtnBuyEgg.Hide();
        }
    }
    //点击事件
    protected override void OnButtonClick(GameObject go)
    {
        //关闭按钮
        if (go == CloseBtn.gameObject)
        {
            // Normal close plays the second tween on Mask and Top, which is the exit animation;
            // index 0 is the entry animation started in OnShow. The real Hide waits HideTime in a
            // coroutine.
            if (!SEHGameData.Instance.pIsShowPetPanel)
            {
                Mask.GetComponents<UITweenPosition>()[1].ResetToBeginning();
                Mask.GetComponents<UITweenPosition>()[1].enabled = true;
                Top.GetComponents<UITweenPosition>()[1].ResetToBeginning();
                Top.GetComponents<UITweenPosition>()[1].enabled = true;
                pd.NewEgg = false;
                StartCoroutine(panelHide(HideTime));

            }
            else
            {
                // When the panel was opened from the pet view, it skips the animation and reopens
                // RCPetShowPanel straight away, clearing the flag.
                RCPetShowPanel rCPetShowPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetShowPanel>(null, null);
                if (rCPetShowPanel != null)
                {
                    rCPetShowPanel.Show();
                }
                SEHGameData.Instance.pIsShowPetPanel = false;
                Hide();
            }
        }
        //打开按钮
        else if (go == mBtnOpen.gameObject)
        {
            // EggTimeMin counts whole minutes, so with 45 seconds left it is 0 and the egg opens
            // for free through the else branch.
            if (EggTimeMin > 0)
            {
                // One ad-backed open is allowed while QEgg is 0. This branch shows ad "5", marks
                // the free use and switches the button back to the price display; it does not call
                // OpenEgg.
                if (SystemCaller.Instance.V_AD_Function() == 1 && pd.QEgg == 0)
                {
                    pd.QEgg = pd.QEgg + 1;
                    SystemCaller.Instance.DisplayADNotify("5");
                    mBtnOpen.transform.GetChild(0).gameObject.SetActive(true); //原价
                    mBtnOpen.transform.GetChild(1).gameObject.SetActive(true); //原价阴影
                    mBtnOpen.transform.GetChild(2).gameObject.SetActive(false); //免费
                }
                else
                {
                    // Otherwise the open is charged from config entry 4, at the price tier
                    // ClickeggNum chosen in openEggTime.
                    if (pd.IsPropEnough(ConfigDataT<RCEggData>.dataMap[4].CostType, ConfigDataT<RCEggData>.dataMap[4].CostNum[pd.ClickeggNum]))
                    {
                        OpenEgg();
                    }
                }

            }
            else
            {
                SEHGameData.Instance.CanReductEgg = true;
                OpenEgg();
            }
            // Refreshes the price label after the click, since the tier may have changed.
            CostPropNum.SetText(ConfigDataT<RCEggData>.dataMap[4].CostNum[pd.ClickeggNum].ToString());
            //买蛋
            buyEgg();
        }
        //孵化按钮，免费
        else if (go == mBtnIncubation.gameObject)
        {
            //孵化时间
            ActivityOnlineCtl.Instance.mEggTime = ActivityOnlineCtl.Instance.mEggTotalCount;
            // Starts a new hatch: the timer resets, the countdown widgets return, QEgg goes back
            // to 0 so the ad-free open is available again, and EggLq 1 marks the egg as
            // incubating.
            pd.isClickEgg = true;
            EggTimeImage.Show();
            OpenStarTime.Hide();
            mBtnOpen.Show();
            mBtnIncubation.Hide();
            #region 更新状态
            //免费
            pd.QEgg = 0;
            //孵化
            pd.EggLq = 1;
            #endregion
        }
        //开启免费蛋
        else if (go == mBtnFreeEgg.gameObject)
        {
            // The free egg first starts its own countdown; FreeEggLq 1 keeps the free button
            // hidden in RefleshUI until the timer runs out.
            if (SystemCaller.Instance.V_AD_Function() == 1)
            {
                SystemCaller.Instance.DisplayADNotify("9");
            }
            ActivityOnlineCtl.Instance.mFreeEggTime = ActivityOnlineCtl.Instance.mFreeEggTotalCount;
            pd.isClickFree = true;
            mBtnFreeEgg.Hide();
            OpenFreeEgg.Show();
            pd.FreeEggLq = 1;
            SystemCaller.Instance.OnEvent("EggPanel", "GetEgg", "3");
        }
        //开启花费蛋
        else if (go == mBtnCostEgg.gameObject)
        {
            PayCostEgg();
        }
        //获取技能池
        else if (go == mBtnAddPet.gameObject)
        {
            pd.setPetSkill();
        }
        //增加蛋
        else if (go == mBtnAddEgg.gameObject)
        {
            // Adds an egg of id 3 and redraws the slots.
            pd.SaveEgg(3);
            setEggImage();
        }
        else if (go == FreemBtnOpenBtn.gameObject)
        {
            // Puts a type-3 egg at the front of the list and shows the reward panel. FreeEggLq is
            // reset to 0, and the free countdown restarts so the open button only comes back when
            // it expires.
            pd.pEggList.Insert(0, 3);
            SEHGameData.Instance.CanReductEgg = false;
            ActivityOnlineCtl.Instance.mFreeEggTime = ActivityOnlineCtl.Instance.mFreeEggTotalCount;
            OpenFreeEgg.Show();
            FreemBtnOpenBtn.Hide();
            RCGetBoxPanel GetBoxPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel>(null, null);
            if (GetBoxPanel != null)
            {
                pd.eggTypeId = 3;
                GetBoxPanel.Show();
            }
            pd.FreeEggLq = 0;
            SystemCaller.Instance.OnEvent("EggPanel", "GetEggProp", "3");
            Hide();
        }
        //增加钻石按钮
        else if (go == Diamondpuls.gameObject)
        {
            RCShopPanel RCShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>(null, null);
            if (RCShopPanel != null)
            {
                RCShopPanel.Show();
            }
        }
        //增加金币按钮
        else if (go == Coinpuls.gameObject)
        {
            RCShopPanel RCShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>(null, null);
            if (RCShopPanel != null)
            {
                RCShopPanel.Show();
            }
        }
        //购买免费蛋按钮
        else if (go == mBtnBuyEgg.gameObject)
        {
            // The buy button charges a fixed prop and amount through IsPropEnough and adds an egg
            // of id 1 only when that check passes; the button visibility is re-checked either way.
            if (pd.IsPropEnough(20004, 2000))
            {
                pd.SaveEgg(1);
                setEggImage();
                SystemCaller.Instance.OnEvent("EggPanel", "GetEgg", "1");
            }
            buyEgg();
        }
    }
    //孵化时间
    private void openEggTime()
    {
        // Maps whole minutes left to a price index in config entry 4, e.g. 7 minutes falls in the
        // 5–10 band and gives index 3. With 0 minutes, or more than 60, ClickeggNum keeps its
        // earlier value.
        if (EggTimeMin > 0 && EggTimeMin <= 1)
        {
            pd.ClickeggNum = 0;
        }
        else if (EggTimeMin > 1 && EggTimeMin <= 3)
        {
            pd.ClickeggNum = 1;
        }
        else if (EggTimeMin > 3 && EggTimeMin <= 5)
        {
            pd.ClickeggNum = 2;
        }
        else if (EggTimeMin > 5 && EggTimeMin <= 10)
        {
            pd.ClickeggNum = 3;
        }
        else if (EggTimeMin > 10 && EggTimeMin <= 20)
        {
            pd.ClickeggNum = 4;
        }
        else if (EggTimeMin > 20 && EggTimeMin <= 30)
        {
            pd.ClickeggNum = 5;
        }
        else if (EggTimeMin > 30 && EggTimeMin <= 40)
        {
            pd.ClickeggNum = 6;
        }
        else if (EggTimeMin > 40 && EggTimeMin <= 50)
        {
            pd.ClickeggNum = 7;
        }
        else if (EggTimeMin > 50 && EggTimeMin <= 60)
        {
            pd.ClickeggNum = 8;
        }
        CostPropNum.SetText(ConfigDataT<RCEggData>.dataMap[4].CostNum[pd.ClickeggNum].ToString());
    }
    private void PayCostEgg()
    {
        // The price comes from config entry 5 at ClickCostNum. On success a type-2 egg goes to the
        // front and the tier rises by one, capped at the last entry: with four prices it stops at
        // index 3.
        if (pd.IsPropEnough(ConfigDataT<RCEggData>.dataMap[5].CostType, ConfigDataT<RCEggData>.dataMap[5].CostNum[pd.ClickCostNum]))
        {
            pd.pEggList.Insert(0, 2);
            SEHGameData.Instance.CanReductEgg = false;
            if (pd.ClickCostNum < ConfigDataT<RCEggData>.dataMap[5].CostNum.Count - 1)
            {
                pd.ClickCostNum++;
            }
            pd.eggTypeId = 2;
            RCGetBoxPanel GetBoxPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetBoxPanel>(null, null);
            if (GetBoxPanel != null)
            {
                GetBoxPanel.Show();
            }
            // Shows the price of the next purchase, since ClickCostNum has already moved forward.
            HightCostPropNum.SetText(ConfigDataT<RCEggData>.dataMap[5].CostNum[pd.ClickCostNum].ToString());
            SystemCaller.Instance.OnEvent("EggPanel", "GetEgg", "2");
            Hide();
        }
    }
    private void RefleshUI()
    {
        // EggLq 0 means no egg is hatching. The open button stays hidden, and incubation is
        // offered only when an egg is held. Any other value shows the countdown and the open
        // button.
        if (pd.EggLq == 0)
        {
            if (pd.pEggList.Count > 0)
            {
                mBtnIncubation.Show();
            }
            else
            {
                mBtnIncubation.Hide();
            }
            mBtnOpen.Hide();
        }
        else
        {
            EggTimeImage.Show();
            OpenStarTime.Hide();
            mBtnOpen.Show();
            mBtnIncubation.Hide();
        }
        // FreeEggLq 0 offers the free-egg button; otherwise its countdown text is shown instead.
        if (pd.FreeEggLq == 0)
        {
            mBtnFreeEgg.Show();
            OpenFreeEgg.Hide();
        }
        else
        {
            OpenFreeEgg.Show();
            mBtnFreeEgg.Hide();
        }
    }
    public void setEggImage()
    {
        for (int i = 0; i < EggList.Count; i++)
        {
            // Hides all four slots first, so slots past the current egg count stay empty.
            EggList[i].Hide();
        }
        if (pd.pEggList.Count != 0)
        {
            // Fills one slot per held egg. EggList has four entries, so pEggList must hold no more
            // than four.
            for (int i = 0; i < pd.pEggList.Count; i++)
            {
                EggList[i].Show();
                EggPicList[i].SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, string.Format("egg_{0}", pd.pEggList[i]))));
            }
            // Children 1 and 3 of the glow effect are on only while at least one egg is held.
            Effect.transform.GetChild(1).gameObject.SetActive(true);
            Effect.transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            Effect.transform.GetChild(1).gameObject.SetActive(false);
            Effect.transform.GetChild(3).gameObject.SetActive(false);
        }
        //隐藏购买按钮
        buyEgg();
    }
    //Hide调用
    protected override void OnHide()
    {
        base.OnHide();
        // Clears the main-panel click flag and asks for the ad panel before showing the main
        // panel's tips.
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        SEHGameData.Instance.ShowAdvertisemenPanel();
        RCMainPanel RCMainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null, null);
        RCMainPanel.TipShow();
    }
    protected override void OnShow()
    {
        base.OnShow();
        if (pd.pIsFinishGuide)
        {
            SystemCaller.Instance.OnEvent("EggPanel", "0", "0");
        }
        //免费开启次数

        if (SystemCaller.Instance.V_AD_Function() == 1 && pd.QEgg == 0)
        {
            mBtnOpen.transform.GetChild(0).gameObject.SetActive(false); //原价
            mBtnOpen.transform.GetChild(1).gameObject.SetActive(false); //原价阴影
            mBtnOpen.transform.GetChild(2).gameObject.SetActive(true); //免费
        }
        else
        {
            mBtnOpen.transform.GetChild(0).gameObject.SetActive(true); //原价
            mBtnOpen.transform.GetChild(1).gameObject.SetActive(true); //原价阴影
            mBtnOpen.transform.GetChild(2).gameObject.SetActive(false); //免费
        }
        //花道具钱道具编号数量变化
        if (int.Parse(pd.ExitData.Split('|')[0]) < DateTime.Now.Day || int.Parse(pd.ExitData.Split('|')[1]) < DateTime.Now.Month || int.Parse(pd.ExitData.Split('|')[2]) < DateTime.Now.Year)
        {
            pd.ClickCostNum = 0;
        }
        HightCostPropNum.SetText(ConfigDataT<RCEggData>.dataMap[5].CostNum[pd.ClickCostNum].ToString());
        setEggImage();
        // Appends 1 to 5 to ListNum on every show.
        for (int i = 1; i < 6; i++)
        {
            ListNum.Add(i);
        }
        RefleshUI();
        // During the tutorial the guide panel is hidden and then shown again, then told to run its
        // egg-incubation step. EggIncubation is called even when the page lookup returned null.
        if (!pd.pIsFinishGuide)
        {
            RCGuidePanel GuilePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>(null, null);
            if (GuilePanel != null)
            {
                GuilePanel.Hide();
                GuilePanel.Show();
            }
            GuilePanel.EggIncubation();
        }

        // Restarts the entry tweens: index 0 on Mask and Top (index 1 is the close tween), plus
        // the scale tweens on both egg areas.
        Mask.GetComponents<UITweenPosition>()[0].ResetToBeginning();
        Mask.GetComponents<UITweenPosition>()[0].enabled = true;
        Top.GetComponents<UITweenPosition>()[0].ResetToBeginning();
        Top.GetComponents<UITweenPosition>()[0].enabled = true;
        ChooseEggBg.GetComponent<UITweenScale>().ResetToBeginning();
        ChooseEggBg.GetComponent<UITweenScale>().enabled = true;
        Bg.GetComponent<UITweenScale>().ResetToBeginning();
        Bg.GetComponent<UITweenScale>().enabled = true;
        //隐藏购买按钮
        buyEgg();
    }
    private void Update()
    {
        // The price tier is updated before the time is parsed, so it uses the EggTimeMin stored on
        // the previous frame.
        openEggTime();
        mUICoinDiamond.UpdatePlayerInfo(pd);
        // Button visibility is re-applied from the flags every frame. Changes made elsewhere last
        // only until the next frame unless the flags are changed too.
        RefleshUI();
        if (OpenEggTime != null && pd != null)
        {
            // mEggTime is split by 60, so with a value of 125 the label reads "02:05"; the first
            // pair is the whole-minute count.
            int minutes = (int)(ActivityOnlineCtl.Instance.mEggTime / 60);
            int seconds = (int)(ActivityOnlineCtl.Instance.mEggTime % 60);
            string strMin = minutes < 10 ? "0" + minutes : minutes.ToString();
            string strSec = seconds < 10 ? "0" + seconds : seconds.ToString();
            // Parsing strMin back gives the plain minute count, since the leading zero does not
            // change the value.
            EggTimeMin = int.Parse(strMin);
            if (minutes <= 60 && minutes >= 0)
            {
                OpenEggTime.SetText(strMin + ":" + strSec);
            }
            // When the hatch timer reaches exactly 0, the price icon and countdown are hidden and
            // the open button is shown. In that state EggTimeMin is 0, so the next click opens the
            // egg for free.
            if (ActivityOnlineCtl.Instance.mEggTime == 0)
            {
                CostProp.Hide();
                EggTimeImage.Hide();
                OpenStarTime.Show();
                mBtnOpen.Show();
            }
        }
        if (OpenFreeEggTime != null && pd != null)
        {
            // The free-egg label splits pFreeEggTime into hours, minutes and seconds, e.g. 3725
            // gives "01:02:05". Whether the label or the open button is shown depends on
            // mFreeEggTime instead.
            int hour = (int)(ActivityOnlineCtl.Instance.pFreeEggTime / 3600);
            int min = (int)(ActivityOnlineCtl.Instance.pFreeEggTime / 60) % 60;
            int sec = (int)(ActivityOnlineCtl.Instance.pFreeEggTime % 60);
            string strHour = hour < 10 ? "0" + hour : hour.ToString();
            string strMin = null;
            if (min < 10)
            {
                strMin = "0" + min;
            }
            else
            {
                if (min > 60)
                {
                    strMin = (min % 60).ToString();
                }
                else
                {
                    strMin = min.ToString();
                }
            }
            string strSec = sec < 10 ? "0" + sec : sec.ToString();
            if (ActivityOnlineCtl.Instance.mFreeEggTime > 0)
            {
                OpenFreeEggTime.SetText(strHour + ":" + strMin + ":" + strSec);
            }
            else
            {
                // Once the free countdown is used up, the button to open the free egg replaces the
                // countdown text.
                FreemBtnOpenBtn.Show();
                OpenFreeEgg.Hide();
            }
        }
    }
    /// <summary>
    /// Runs from the close button so the exit tween can finish before Hide.
    /// </summary>
    IEnumerator panelHide(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }
}
