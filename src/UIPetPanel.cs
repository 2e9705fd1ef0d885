/*
 * Builds a pet selection panel and its per-pet widgets from RCPlayerData string tables, where each
 * pet's entry is a '|'-separated string found at its 1-based pet id minus one. RCPetPanel creates
 * one PetItem per PetNum entry when shown, scales them in one by one on a repeating timer, and can
 * reorder them by a quality score or by a sum of current levels. Clicking an item records the
 * choice in SEHGameData.pPetId, refreshes the old and new items, and hands over to RCPetShowPanel.
 * The HP, role-skill and skill items compare their own index with a current and a max value for
 * the pet in pPetId, so they should be filled only after pPetId is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One pip of a pet's HP bar: the inner image means the level is reached, the background means it
/// is reachable at all.
/// </summary>
public class PetHpItem : UIElement
{
    private UIImage hp;
    private UIImage hpBg;
    //得到数据
    private RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        hp = GetElement<UIImage>("hpBg/hp");
        hpBg = GetElement<UIImage>("hpBg");
    }

    public void  initHpItem(int hpid)
    {
        // Field 6 of the selected pet's PetSkill entry is the current value and field 6 of
        // PetMaxSkillBuf is the cap, so with current 2 and max 4, pips 0 and 1 show both images,
        // pips 2 and 3 show only the background, and pip 4 onward shows neither.
        if (hpid < int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId-1].Split('|')[6]))
        {
            hp.Show();
        }
        else
        {
            hp.Hide();
        }
        if (hpid < int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId-1].Split('|')[6]))
        {
            hpBg.Show();
        }
        else
        {
            hpBg.Hide();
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

/// <summary>
/// One cell of the pet grid; the panel reads qualityNum and UpGrandTime from it for sorting and
/// gets clicks through OnPetClick.
/// </summary>
public class PetItem : UIElement
{
    private UIImage PetPic;
    private UIButton PetButton;
    private UIImage ClickBg;
    /// <summary>
    /// Zero-based field indexes into the PetSkill and PetMaxSkillBuf entries, taken from the pet's
    /// PetSkillId entry.
    /// </summary>
    private int PetSkill1;
    private int PetSkill2;
    private int petId;
    private UIText quality;
    private UIImage PetName;
    public UIImage Had;
    public UIImage Tip;
    public delegate void PetDelegate(int id);
    public PetDelegate OnPetClick;
    public int qualityNum;
    public int UpGrandTime;
    //共同Behaviour    
    public UIImage Common;
    //得到数据
    RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        PetPic = GetElement<UIImage>("Common/petBG/Prop");
        Common = GetElement<UIImage>("Common");
        ClickBg = GetElement<UIImage>("Common/ClickBg");
        Had = GetElement<UIImage>("Common/had");
        Had.Hide();
        Tip = GetElement<UIImage>("Common/tip");
        PetName = GetElement<UIImage>("Common/Name");
        quality = GetElement<UIText>("Common/petBG/BG/Quality");
        PetButton = GetElement<UIButton>("Common/Btn");
        PetButton.OnBindEventClick(OnButtonClick);

    }
    //得到角色的图片，星以及Behaviour时间
    public void initPet(int petid)
    {
        petId = petid;
        // PetSkillId holds 1-based field numbers, so an entry "3|4" gives PetSkill1 = 2 and
        // PetSkill2 = 3.
        PetSkill1 = int.Parse(pd.PetSkillId[petid - 1].Split('|')[0]) - 1;
        PetSkill2 = int.Parse(pd.PetSkillId[petid - 1].Split('|')[1]) - 1;

        // Quality score = max field 5 × 150 + max field 6 × 50 + the two max skill fields × 25
        // each + current field 5. For example, max values 2, 3, 4 and 1 with current 1 give 300 +
        // 150 + 100 + 25 + 1 = 576. The skill fields are indexed by the 1-based ids from
        // PetSkillId, minus one.
        quality.SetText((int.Parse(pd.PetMaxSkillBuf[petid - 1].Split('|')[5]) * 150 + int.Parse(pd.PetMaxSkillBuf[petid - 1].Split('|')[6]) * 50 +
           int.Parse(pd.PetMaxSkillBuf[petId - 1].Split('|')[PetSkill2]) * 25 + int.Parse(pd.PetMaxSkillBuf[petId - 1].Split('|')[PetSkill1]) * 25 +
           int.Parse(pd.PetSkill[petId - 1].Split('|')[5])).ToString());

        // Same formula as the displayed quality text just above; the two must be changed together
        // or sorting by quality will disagree with what the cell shows.
        qualityNum = int.Parse(pd.PetMaxSkillBuf[petid - 1].Split('|')[5]) * 150 + int.Parse(pd.PetMaxSkillBuf[petid - 1].Split('|')[6]) * 50 + int.Parse(pd.PetMaxSkillBuf[petId - 1].Split('|')[PetSkill2]) * 25 + int.Parse(pd.PetMaxSkillBuf[petId - 1].Split('|')[PetSkill1]) * 25 + int.Parse(pd.PetSkill[petId - 1].Split('|')[5]);
        // Sum of the current values in fields 0 to 6 of the pet's PetSkill entry, so
        // "1|0|2|0|0|1|3" gives 7; used as the key when the panel sorts by upgrades.
        UpGrandTime = int.Parse(pd.PetSkill[petid - 1].Split('|')[0]) + int.Parse(pd.PetSkill[petid - 1].Split('|')[1]) + int.Parse(pd.PetSkill[petid - 1].Split('|')[2]) + int.Parse(pd.PetSkill[petid - 1].Split('|')[3]) + int.Parse(pd.PetSkill[petid - 1].Split('|')[4]) + int.Parse(pd.PetSkill[petid - 1].Split('|')[5]) + int.Parse(pd.PetSkill[petid - 1].Split('|')[6]);

        // Field 1 of the pet's PetNum entry picks both sprites: the name uses the "cws_" prefix
        // and the picture the "cwpic_" prefix.
        PetName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cws_"+ pd.PetNum[petId - 1].Split('|')[1].ToString())));
        // When CurPetid is 0 the marker is left as it was, which after OnCreate is hidden.
        if (pd.CurPetid != 0)
        {
            if (pd.CurPetid != petId)
            {
                Had.Hide();
            }
            else
            {
                Had.Show();
            }
        }
        // The highlight follows pPetId, which is why the panel updates pPetId before re-running
        // initPet on the old and new items.
        if (SEHGameData.Instance.pPetId == petId)
        {
            ClickBg.Show();
        }
        else
        {
            ClickBg.Hide();

        }
        PetPic.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", string.Format("cwpic_{0}", pd.PetNum[petid - 1].Split('|')[1]))));
        // Starts the cell at zero scale so it stays invisible until the panel's fade-in tween or
        // ChangePos scales it up.
        Common.transform.localScale = new Vector3(0,0,1);
    }
    void OnButtonClick(GameObject go)
    {
        if (OnPetClick != null)
        {
            OnPetClick(petId);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    protected override void OnShow()
    {
        base.OnShow();
    }
}
//角色技能类型的用来显示进阶失去未获得
public class PetRoleSkillItem : UIElement
{
    private UIImage skill;
    private UIImage skillBg;
    private RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        skill = GetElement<UIImage>("skillbg/skill");
        skillBg = GetElement<UIImage>("skillbg");
    }

    public void initSkillItem(int skillid)
    {
        if (skillid < int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId-1].Split('|')[5]))
        {
            skill.Show();
        }
        else
        {
            skill.Hide();
        }
        if (skillid < int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId-1].Split('|')[5]))
        {
            skillBg.Show();
        }
        else
        {
            skillBg.Hide();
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
//类一PetSkill1Item===被动增加战斗形式的====类型的
public class PetSkill1Item : UIElement
{
    private UIImage Skill1Bg;
    private UIImage Skill;
    //得到数据
    private RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        Skill1Bg = GetElement<UIImage>("Skill");
        Skill = GetElement<UIImage>("Skill/SKILL");

    }

    public void initPetSkill1Item(int Skill1id)
    {
        // With PetSkillId "3|4", this compares with field 2 of PetSkill, and the next test
        // compares with field 2 of PetMaxSkillBuf.
        if (Skill1id < int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId-1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId-1].Split('|')[0]) - 1]))
        {
            Skill.Show();
        }
        else
        {
            Skill.Hide();
        }

        if (Skill1id < int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId-1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId-1].Split('|')[0]) - 1]))
        {
            Skill1Bg.Show();
        }
        else
        {
            Skill1Bg.Hide();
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
//类二PetSkill2Item=====大于是被动小血量技能
public class PetSkill2Item : UIElement
{
    private UIImage Skill2Bg;
    private UIImage Skill;
    private RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        Skill2Bg = GetElement<UIImage>("Skill");
        Skill = GetElement<UIImage>("Skill/SKILL");

    }

    public void initPetSkill2Item(int Skill2id)
    {
        if (Skill2id < int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId-1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId-1].Split('|')[1]) - 1]))
        {
            Skill.Show();
        }
        else
        {
            Skill.Hide();
        }
        if (Skill2id < int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId-1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId-1].Split('|')[1]) - 1]))
        {
            Skill2Bg.Show();
        }
        else
        {
            Skill2Bg.Hide();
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
//主要--总代码
public class RCPetPanel : UIBoxBase
{
    public UIImage Mask;
    private UIImage top;
    /// <summary>
    /// Index of the next Content child to animate in itemShow; reset to 0 on every show.
    /// </summary>
    private int PetItemNum;
    /// <summary>
    /// Template cell under Content; it is kept inactive and copied by AddElement for each pet.
    /// </summary>
    private GameObject PetItem;
    private UIButton closeBtn;
    //item的集合
    public List<PetItem> pet = new List<PetItem>();
    private RectTransform mContent;
    private UnityEngine.UI.GridLayoutGroup mGrid;
    /// <summary>
    /// Seconds between successive cell fade-ins, and the delay before Hide after closing so the
    /// slide-out tween can play.
    /// </summary>
    float ItemShow = 0.1f;
    float HideTime = 0.3f;
    //START
    private UIButton mBtnList;
    private UIImage mBtnListText;
    private UIButton mBtnQuality;
    private UIButton mBtnStrengthen;
    private UIImage List;
    /// <summary>
    /// Drop-down state: 0 means closed and the next click opens it, 1 means open and the next click
    /// closes it.
    /// </summary>
    private int clickListNum;
    private List<UIImage> mBtnTypeIsShowList = new List<UIImage>();
    private List<UGUI.UITweenWidthHeight> ListShowOut = new List<UGUI.UITweenWidthHeight>();
    private List<UGUI.UITweenPosition> ListShowIn = new List<UGUI.UITweenPosition>();
    //读取数据
    private RCPlayerData pd = RCPlayerData.Instance;
    protected override void OnCreate()
    {
        Mask = GetElement<UIImage>("Mask");
        top = GetElement<UIImage>("Mask/Top");
        closeBtn = GetElement<UIButton>("Mask/Top/closeBtn");
        closeBtn.OnBindEventClick(OnButtonClick);
        List = GetElement<UIImage>("Mask/ListMask/List");
        mBtnList = GetElement<UIButton>("Mask/mBtnList");
        mBtnList.OnBindEventClick(OnButtonClick);
        mBtnListText = GetElement<UIImage>("Mask/mBtnList/Name");
        mBtnQuality = GetElement<UIButton>("Mask/ListMask/List/mBtnQuality");
        mBtnQuality.OnBindEventClick(OnButtonClick);
        mBtnStrengthen = GetElement<UIButton>("Mask/ListMask/List/mBtnStrengthen");
        mBtnStrengthen.OnBindEventClick(OnButtonClick);
        //END
        mContent = transform.FindChild("Mask/PetBg/pet/Viewport/Content").GetComponent<RectTransform>();
        mGrid = mContent.GetComponent<UnityEngine.UI.GridLayoutGroup>();
        PetItem = transform.FindChild("Mask/PetBg/pet/Viewport/Content/item").gameObject;
        PetItem.gameObject.SetActive(false);

    }
    /// <summary>
    /// Three cells per row, so rows = count / 3 rounded up; with 7 pets, spacing 10 and cell height
    /// 200 this gives 3 × 210 + 100 = 730. Only the height changes.
    /// </summary>
    private void SetContentSize()
    {
        Vector2 size = mContent.sizeDelta;
        int hisCount = pd.PetNum.Count;
        int his = hisCount / 3 + (hisCount % 3 > 0 ? 1 : 0);

        size.y = his * (mGrid.spacing.y + mGrid.cellSize.y) + 100.0f;


        mContent.sizeDelta = size;
    }
    IEnumerator HidePanel(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }
    protected override void OnButtonClick(GameObject go)
    {
        if (go == closeBtn.gameObject)
        {
            // pIspetPanel is set when a pet click left this panel for RCPetShowPanel, so closing
            // here also reopens the egg panel and restarts its first tweener.
            if (SEHGameData.Instance.pIspetPanel)
            {
                SEHGameData.Instance.pIspetPanel = false;
                RCEggPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCEggPanel>(null);
                if (panel != null)
                {
                    panel.Show();
                    panel.Mask.GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();
                    panel.Mask.GetComponents<UGUI.UITweenerBase>()[0].enabled = true;
                }
            }
            // The second UITweenPosition on Mask is the slide-out; HidePanel waits HideTime before
            // Hide so it is visible.
            Mask.GetComponents<UGUI.UITweenPosition>()[1].ResetToBeginning();
            Mask.GetComponents<UGUI.UITweenPosition>()[1].enabled = true;
            if (pd.PetNum.Count > 0)
            {
                // Indexes PetNum with CurPetid - 1, so CurPetid must be at least 1 whenever any
                // pet exists; field 1 of that entry is the PetData key whose model is activated.
                SingletonNoMono<RCUILogic>.Instance.GetPetManager().ActiveSpecificModel(ConfigDataT<PetData>.dataMap[int.Parse(pd.PetNum[pd.CurPetid - 1].Split('|')[1])].ModeName);
            }
            StartCoroutine(HidePanel(HideTime));
        }
        //展开列表
        else if (go == mBtnList.gameObject)
        {
            // Tweener 1 on List opens the drop-down and tweener 0 closes it; clickListNum tracks
            // which one plays next.
            if (clickListNum == 0)
            {
                List.GetComponents<UGUI.UITweenerBase>()[1].enabled = true;
                List.GetComponents<UGUI.UITweenerBase>()[1].ResetToBeginning();
                clickListNum++;
            }
            else if (clickListNum == 1)
            {
                List.GetComponents<UGUI.UITweenerBase>()[0].enabled = true;
                List.GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();
                clickListNum = 0;
            }
        }
        else if (go == mBtnQuality.gameObject)
        {
            // Sort by quality, relabel the drop-down button, then close the list and reset its
            // state so the next click opens it again.
            ChangePos(false);
            mBtnListText.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cws_9")));
            List.GetComponents<UGUI.UITweenerBase>()[0].enabled = true;
            List.GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();
            clickListNum = 0;
        }
        else if (go == mBtnStrengthen.gameObject)
        {
            ChangePos(true);
            mBtnListText.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cws_8")));
            List.GetComponents<UGUI.UITweenerBase>()[0].enabled = true;
            List.GetComponents<UGUI.UITweenerBase>()[0].ResetToBeginning();
            clickListNum = 0;
        }
    }
    void OnPetClick(int petid)
    {
        // The previous selection goes to NextPetId before pPetId changes, so both cells can be
        // re-run with initPet and the highlight moves.
        SEHGameData.Instance.NextPetId = SEHGameData.Instance.pPetId;
        SEHGameData.Instance.pPetId = petid;
        // pet is built so that item i has id i + 1, which makes petid - 1 the right list index.
        pet[petid - 1].Tip.Hide();
        pet[SEHGameData.Instance.pPetId - 1].initPet(SEHGameData.Instance.pPetId);
        pet[SEHGameData.Instance.NextPetId - 1].initPet(SEHGameData.Instance.NextPetId);
        RCPetShowPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetShowPanel>(null);
        if (panel != null)
        {
            SEHGameData.Instance.IsClickMainPanelBtn = true;
            panel.Show();

        }
        Hide();
        // Set after Hide, which OnHide does not undo, so the close button later knows to reopen
        // the egg panel.
        SEHGameData.Instance.pIspetPanel = true;

        SingletonNoMono<SystemCaller>.Instance.OnEvent("PetPanel", "pet", "1");
    }
    protected override void OnHide()
    {
        base.OnHide();
        SEHGameData.Instance.ShowAdvertisemenPanel();
        // Puts the drop-down back to its collapsed position so the next show starts closed.
        List.transform.localPosition = new Vector3(0, 100f, 0);
        // Stops the repeating itemShow started in OnShow.
        CancelInvoke();
        if (pet.Count > 0)
        {
            for (int i = 0; i < pet.Count; i++)
            {
                // Disables each cell's tween and zeroes its scale so the next show scales them in
                // from nothing.
                pet[i].transform.GetChild(0).GetComponent<UGUI.UITweenerBase>().enabled = false;
                pet[i].Common.transform.localScale = new Vector3(0, 0, 0);
            }
        }
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        RCMainPanel mainPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>(null);
        mainPanel.TipShow();
    }
    protected override void OnShow()
    {
        base.OnShow();
        // Reset before PetItemShow so the fade-in walks Content from its first child.
        PetItemNum = 0;
        top.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        top.GetComponent<UGUI.UITweenerBase>().enabled = true;
        initItem();
        clickListNum = 0;
        PetItemShow();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("PetPanel", "0", "0");
    }
    //	改变item的位置
    void ChangePos(bool isUpGrand)
    {
        // Holds 1-based pet ids, moved in step with the scores so the order of ids matches the
        // sorted scores.
        List<int> isGetPetItem = new List<int>();
        //得到item里面的数进行排序
        if (!isUpGrand)
        {
            List<int> GetItemNum = new List<int>();
            for (int i = 0; i < pet.Count; i++)
            {
                GetItemNum.Add(pet[i].qualityNum);
                //得到这个数在集合里的第几个
                isGetPetItem.Add((i + 1));
            }

            int n;
            // Selection sort, highest first. Because of <=, ties pick the later element: scores
            // [5, 9, 5] for ids [1, 2, 3] end as [9, 5, 5] with ids [2, 3, 1].
            for (int i = 0; i < GetItemNum.Count; i++)
            {
                n = i;
                for (int j = i + 1; j < GetItemNum.Count; j++)
                {
                    //存储最大的那个值来进行比较
                    if (GetItemNum[n] <= GetItemNum[j])
                        n = j;
                }
                int isGetNUm = GetItemNum[n];
                int isGetItemNum = isGetPetItem[n];
                isGetPetItem[n] = isGetPetItem[i];
                GetItemNum[n] = GetItemNum[i];
                GetItemNum[i] = isGetNUm;
                isGetPetItem[i] = isGetItemNum;
            }
            for (int i = 0; i < isGetPetItem.Count; i++)
            {
                //交换父类，设置
                pet[isGetPetItem[i] - 1].transform.SetSiblingIndex(i);
                //修改时间
                pet[i].Common.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            List<int> GetItemNum = new List<int>();
            for (int i = 0; i < pet.Count; i++)
            {
                GetItemNum.Add(pet[i].UpGrandTime);
                //得到这个数在集合里的第几个
                isGetPetItem.Add((i + 1));
            }

            int n;
            // Same sort as the quality branch with UpGrandTime as the key; keep both branches in
            // step.
            for (int i = 0; i < GetItemNum.Count; i++)
            {
                n = i;
                for (int j = i + 1; j < GetItemNum.Count; j++)
                {
                    //存储最大的那个值来进行比较
                    if (GetItemNum[n] <= GetItemNum[j])
                        n = j;
                }
                int isGetNUm = GetItemNum[n];
                int isGetItemNum = isGetPetItem[n];
                isGetPetItem[n] = isGetPetItem[i];
                GetItemNum[n] = GetItemNum[i];
                GetItemNum[i] = isGetNUm;
                isGetPetItem[i] = isGetItemNum;
            }
            for (int i = 0; i < isGetPetItem.Count; i++)
            {
                pet[isGetPetItem[i] - 1].transform.SetSiblingIndex(i);
                pet[i].Common.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
    /// <summary>
    /// Empties pet and adds one cell per PetNum entry, named Item0, Item1 and so on, with ids 1, 2
    /// and so on; the content height is updated even when there are no pets.
    /// </summary>
    public void initItem()
    {
        if (pd.PetNum.Count > 0)
        {
            pet.Clear();
            for (int i = 0; i < pd.PetNum.Count; ++i)
            {
                PetItem petitem = null;
                petitem = AddElement<PetItem>(this.PetItem, string.Format("Item{0}", i));
                petitem.Show();
                petitem.initPet(i + 1);
                petitem.OnPetClick = OnPetClick;
                pet.Add(petitem);
            }
        }

        SetContentSize();
    }
    /// <summary>
    /// After the delay, appends cells only for PetNum entries from index 9 onward (ids 10 and up)
    /// to whatever pet already holds.
    /// </summary>
    private IEnumerator DeilyinitItem(float time)
    {
        yield return new WaitForSeconds(time);
        if (pd.PetNum.Count > 0)
        {

            for (int i = 9; i < pd.PetNum.Count; ++i)
            {
                PetItem petitem = null;
                petitem = AddElement<PetItem>(this.PetItem, string.Format("Item{0}", i));
                petitem.Show();
                petitem.initPet(i + 1);
                petitem.OnPetClick = OnPetClick;
                pet.Add(petitem);
            }

            SetContentSize();
        }
    }

    //===========================淡入：控制item的渐进

    //	项的时间
    void itemShow()
    {
        if (pet.Count > 0)
        {
            // The last child is still animated on the tick that cancels; with four children ticks
            // come at 0, 0.1, 0.2 and 0.3 seconds and the fourth cancels. With an empty pet list
            // ticks do nothing until OnHide cancels them.
            if (PetItemNum == mContent.childCount - 1)
            {
                CancelInvoke();
            }
            if (mContent.GetChild(PetItemNum).name != "item")
            {
                mContent.GetChild(PetItemNum).GetChild(0).gameObject.GetComponent<UGUI.UITweenScale>().ResetToBeginning();
                mContent.GetChild(PetItemNum).GetChild(0).gameObject.GetComponent<UGUI.UITweenScale>().enabled = true;
            }
            PetItemNum++;
        }
    }
    public void PetItemShow()
    {
        // InvokeRepeating finds itemShow by its name string, so renaming that method stops the
        // fade-in; the first tick runs right away.
        InvokeRepeating("itemShow", 0, ItemShow);
    }

}
