/*
 * Shows the current role's upgrade details and handles its level-up, one-key-upgrade and skill
 * buttons. OnCreate caches the child widgets once. OnShow stores RCPlayerData.Instance in pd and
 * rebuilds the row of level markers. RefreshUI(int) then reads the role's config row to fill in HP
 * pips, level, buff, images and the next upgrade cost. A level-up checks the cost through pd,
 * raises the level, saves and redraws. Update redraws the view and the markers every frame, which
 * relies on pd from OnShow and mRoleId from RefreshUI(int).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RCUpRoleInfo : UIElement
{
    /// <summary>
    /// 升级模式
    /// </summary>
    private GameObject levelItem;

    private UIButton mBtnUp;

    //一键升级
    private UIButton AllUp;

    private UIImage mImgProp;

    //一键升级图片
    private UIImage mImgAllUp;

    //益智图片
    private UIImage mImgName;

    /// <summary>
    /// One image per child of Content/HpContent/Hp, in child order, shown as HP pips by ResetHpImg.
    /// </summary>
    private List<UIImage> mListImgHp;

    private UIButton mImgSkill;

    private UIImage mImgSkiContent;

    private UIText mTxtBuf;

    //升级详情
    private UIText mTxtPlusHp;

    private UIText mTxtPlusBuf;

    private UIText mTxtLevel;

    private UIText mSkill;

    private UIImage mSkillLevel;

    private RCPlayerData pd;

    private int mRoleId;

    private int mRoleLevel;

    /// <summary>
    /// Cost type and amount for the next level, parsed in RefreshUI and read by the level-up
    /// button. They are only updated while the role is below max level.
    /// </summary>
    private int mUpCostNum;

    private int mUpCostType;

    private UICoinDiamond mUICoinDiamond;

    /// <summary>
    /// Marker items rebuilt by initLevelItem, one per level up to the current model's roleMaxLevel.
    /// </summary>
    public List<RCUpRoleLevelItem> LevelItem = new List<RCUpRoleLevelItem>();


    public RCUpRoleInfo()
    {
    }

    protected override void OnCreate()
    {
        levelItem = transform.FindChild("LevelItem/Level").gameObject;

        //一键升级
        AllUp = GetElement<UIButton>("Content/BtnAllUp");
        AllUp.OnBindEventClick(ButtonClick);

        mBtnUp = GetElement<UIButton>("Content/BtnUp");
        mBtnUp.OnBindEventClick(ButtonClick);

        mImgProp = GetElement<UIImage>("Content/BtnUp/ImgCost");

        //一键升级图片
        mImgAllUp = GetElement<UIImage>("Content/BtnAllUp/ImgAllUp");

        //益智图片
        mImgName = GetElement<UIImage>("Content/Name");

        mListImgHp = new List<UIImage>();
        Transform HpTrans = transform.FindChild("Content/HpContent/Hp");
        // Children are looked up by the paths "1" to childCount, so they must be named that way
        // and each must have an Image child.
        for (int wI = 0, wCountI = HpTrans.childCount; wI < wCountI; ++wI)
        {
            UIImage wHp = GetElement<UIImage>("Content/HpContent/Hp/" + (wI + 1) + "/Image");
            mListImgHp.Add(wHp);
        }

        mImgSkill = GetElement<UIButton>("SkillBG/Skill/SkillImg");
        mSkillLevel = GetElement<UIButton>("SkillLevel/SkillImg");
        mImgSkiContent = GetElement<UIImage>("SkillBG/Skill/SkillContent");
        mImgSkill.OnBindEventClick(ButtonClick);
        mTxtBuf = GetElement<UIText>("Content/BufContent/TxtBuf");

        //升级详情
        mTxtPlusHp = GetElement<UIText>("Content/BtnUp/PlusHp");
        mTxtPlusBuf = GetElement<UIText>("Content/BtnUp/PlusBuf");

        mTxtLevel = GetElement<UIText>("Content/Level");
        mSkill = GetElement<UIText>("SkillBG/Text");
        mUICoinDiamond = GetElement<UICoinDiamond>("UICoinDiamond");
    }

    /// <summary>
    /// Hides the existing markers and drops them from the list, then adds one marker per level of
    /// the current model and lights the first N, where N is that role's level. For example, at
    /// level 3 of 5, markers 0 to 2 show their LevelImage. The role comes from GetCurModelName, not
    /// from mRoleId.
    /// </summary>
    public void initLevelItem(RCPlayerData pd)
    {
        if (LevelItem != null && LevelItem.Count > 0)
        {
            foreach (var item in LevelItem)
            {
                item.gameObject.SetActive(false);
                item.LevelImage.gameObject.SetActive(false);
            }
        }

        LevelItem.Clear();

        // The level index i is also used as the key into RCToolData, so that map needs entries 1
        // to roleMaxLevel.
        for (int i = 1; i <= ConfigDataT<RCRoleInfoData>.dataMap[int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName())].roleMaxLevel; i++)
        {
            RCUpRoleLevelItem item = null;
            item = AddElement<RCUpRoleLevelItem>(levelItem, string.Format("Item{0}", ConfigDataT<RCToolData>.dataMap[i].id));
            item.gameObject.SetActive(true);
            LevelItem.Add(item);
        }

        if(pd.GetRoleLevel(int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName())) > 0)
        {
            // LevelItem is indexed up to level - 1, so the saved level must not exceed
            // roleMaxLevel.
            for (int i = 0; i < pd.GetRoleLevel(int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName())); i++)
            {
                LevelItem[i].LevelImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the first hp images and hides the rest. For example, hp 3 with 5 images shows indices
    /// 0 to 2 and hides 3 and 4. An hp above the image count shows them all. An hp below 1 returns
    /// early and leaves the pips as they were.
    /// </summary>
    private void ResetHpImg(int hp = 1)
    {
        if (hp < 1)
        {
            return;
        }
        int wCountI = mListImgHp.Count;
        for (int wI = 0; wI < wCountI; ++wI)
        {
            if (hp - 1 >= wI)
            {
                mListImgHp[wI].Show();
            }
            else
            {
                mListImgHp[wI].Hide();
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;

        initLevelItem(pd);

        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Show();
        }
    }

    public void RefreshUI(int roleId)
    {
        mRoleId = int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurrentId());
        RefreshUI();
    }

    #region private func

    private void RefreshUI()
    {
        int wRoleLevel = pd.GetRoleLevel(mRoleId);
        mRoleLevel = wRoleLevel;

        // rankHp and rankBuffer are indexed by level. The non-max branch also reads level + 1, so
        // both need roleMaxLevel + 1 entries.
        ResetHpImg(ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].rankHp[wRoleLevel]);

        mTxtLevel.SetText(string.Format("{0}/{1}", wRoleLevel, ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].roleMaxLevel));

        // The buff is stored as a fraction, so 0.15 is shown as "15%".
        float wBufNum = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].rankBuffer[wRoleLevel] * 100f;
        mTxtBuf.SetText(wBufNum + "%");

        mImgName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].upRoleName)));
        mImgSkill.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].skillImg)));
        mSkillLevel.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].skillImg)));

        // At max level only the cost image and the js_14 sprite are set. mUpCostType and
        // mUpCostNum keep their previous values.
        if (wRoleLevel >= ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].roleMaxLevel)
        {
            mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].upLevelImg[wRoleLevel])));
            mImgAllUp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", "js_14")));
        }
        else
        {
            //一键升级包括单个升级
            mBtnUp.Show();
            AllUp.Show();

            mImgAllUp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", "js_15")));

            int wPlusHp = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].rankHp[wRoleLevel + 1] - ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].rankHp[wRoleLevel];
            if (wPlusHp == 0)
            {
                mTxtPlusHp.Hide();

            }
            else
            {
                mTxtPlusHp.Show();
                mTxtPlusHp.SetText("+" + wPlusHp);
            }

            mTxtPlusHp.Hide();

            float wNextBufNum = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].rankBuffer[wRoleLevel + 1] * 100f;

            float wPlusBufNum = wNextBufNum - wBufNum;

            if (wPlusBufNum < 1f)
            {
                mTxtPlusBuf.Hide();
            }
            else
            {
                mTxtPlusBuf.Show();
                mTxtPlusBuf.SetText("+" + (int)wPlusBufNum + "%");
            }

            mTxtPlusBuf.Hide();

            // Each upLevelCost entry is "type*amount", so "3*50" gives type 3 and amount 50.
            // int.Parse throws if either part is not an integer, and a missing '*' leaves no
            // second element.
            string[] uUp = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].upLevelCost[wRoleLevel].Split('*');
            mUpCostType = int.Parse(uUp[0]);
            mUpCostNum = int.Parse(uUp[1]);
            mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].upLevelImg[wRoleLevel])));
        }
        mImgSkiContent.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCUpRolePanel/{0}", ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].skillContent)));

        // Each of four role ids gets its own skill text: magnet, a second jump in the air,
        // breaking through all obstacles, or doubled coins. Any other id gets the shield text.
        if (mRoleId == 1101)
        {
            mSkill.SetText("发动技能，获得磁铁效果");
        }
        else if (mRoleId == 2101)
        {
            mSkill.SetText("发动技能，可在空中二次跳跃");
        }
        else if (mRoleId == 3101)
        {
            mSkill.SetText("发动技能，冲破所有障碍");
        }
        else if (mRoleId == 4101)
        {
            mSkill.SetText("发动技能，获得的金币翻倍");
        }
        else
        {
            mSkill.SetText("发动技能，获得护盾效果");
        }

        // Updates the coin and diamond display from the same pd.
        mUICoinDiamond.UpdatePlayerInfo(pd);
    }
    #endregion

    protected override void OnHide()
    {
        base.OnHide();
        if (mUICoinDiamond != null)
        {
            mUICoinDiamond.Hide();
        }
    }

    /// <summary>
    /// AllUp opens RCAllUppanel, and the skill image opens RCShopPanel. Any other source, in
    /// practice mBtnUp, is treated as a single level-up. That path either raises the level by one
    /// or, if pd reports too few props, opens RCMiniShopPanel with a flag for whether the cost type
    /// is 20004. Either way the markers are rebuilt afterwards.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (go == AllUp.gameObject)
        {
            if (pd.GetRoleLevel(mRoleId) < ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].roleMaxLevel)
            {
                RCAllUppanel uMini = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCAllUppanel>(null, null);
                if (uMini != null)
                {
                    uMini.Show();
                }
            }
        }
        else if (go == mImgSkill.gameObject)
        {
            RCShopPanel uMini = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>(null, null);
            if (uMini != null)
            {
                uMini.Show();
            }

        }
        else
        {
            if (pd.GetRoleLevel(mRoleId) < ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].roleMaxLevel)
            {
                if (pd.IsPropEnough(mUpCostType, mUpCostNum))
                {
                    // Builds on mRoleLevel as cached by the last RefreshUI, which Update refreshes
                    // every frame.
                    pd.SetRoleLevel(mRoleId, mRoleLevel + 1);

                    CJRoleManage wManage = SingletonNoMono<RCUILogic>.Instance.GetRoleManager();
                    wManage.PlayEffect("EScene_02_047", 1.5f);
                    wManage.PlayVictoryAni();

                    // The level is saved before the redraw, so the redraw and the markers read the
                    // new level.
                    pd.Save();
                    RefreshUI();

                    //加入升级声音
                    SEHAudioManager.Instance.PlayAudio("up02", false, true, AudioType.Sound);
                }
                else
                {
                    RCMiniShopPanel uMini = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMiniShopPanel>(null, null);
                    if (uMini != null)
                    {
                        uMini.SetGoodType(mUpCostType == 20004);
                        uMini.Show();
                    }
                }
            }
            initLevelItem(pd);
        }
    }

    /// <summary>
    /// Rebuilds the view and markers every frame while the element is active, so they follow pd
    /// changes made by other pages.
    /// </summary>
    void Update()
    {
        RefreshUI();
        initLevelItem(pd);
    }
}
