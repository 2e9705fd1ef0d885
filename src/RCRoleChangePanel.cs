/*
 * Runs a five-character selection carousel. OnShow builds one UICharacter per prefab under
 * RolePos, lays the models out around ShowId, and sets the skill, buy and choose widgets for the
 * shown role. Left and Right change ShowId at once; 0.1 s later delyChangePos moves every model's
 * target by 250 units, Update's MoveTo slides the models there, and the HP items are rebuilt.
 * Choosing a role, or a successful purchase through PurchaseManager, writes the role and its map
 * into RCPlayerData. OnHide unregisters from purchases, releases the models and lays out the main
 * panel's map positions around the chosen MapId.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UGUI;

public class RCRoleChangePanel : UIBoxBase ,IPurchase
{
    private UIImage BuyTip;
    private List<UICharacter> m_lstModel;
    private Dictionary<string, UICharacter> m_dicModel;
    private List<Animator> m_lstModelAnim;
    private List<UICharacterEft> mListCharacterEft;
    /// <summary>
    /// Index i here is ShowId - 1, and the role id ShowId * 1000 + 101 equals the prefab name, so
    /// ShowId 3 gives index 2 and "3101". mModelScale, MaxRoleScale, MinRoleScale and
    /// RoleShadowScale are read with the same index and need five entries each.
    /// </summary>
    private string[] modelPrefabsName = { "1101", "2101", "3101", "4101", "5101" };
    private float[] mModelScale = { 1.4f, 1.6f, 1.4f, 1.4f, 1.4f };
    private GameObject RolePos;
    private GameObject Effect;
    /// <summary>
    /// The shown role gets its MaxRoleScale entry and every other role its MinRoleScale entry (see
    /// RoleScale).
    /// </summary>
    private List<Vector3> MaxRoleScale =  new List<Vector3>() { new Vector3(133,133,133), new Vector3(158, 158, 158), new Vector3(150, 150, 150), new Vector3(178, 178, 178), new Vector3(175, 175, 175) };
    private List<Vector3> MinRoleScale = new List<Vector3>() { new Vector3(60, 60, 60), new Vector3(60, 60, 60), new Vector3(68, 68, 68), new Vector3(75, 75, 75), new Vector3(72, 72, 72) };
    private Vector3 rolelocalEulerAngles = new Vector3(0,180 , 0);
    private List<Vector3> RoleShadowScale = new List<Vector3>() { new Vector3(0.22f, 0.15f, 0.14f), new Vector3(0.16f, 0.1f, 0.1f), new Vector3(0.18f, 0.1f, 0.12f), new Vector3(0.16f, 0.1f, 0.1f), new Vector3(0.16f, 0.1f, 0.1f) };
    private UIImage Mask;
    /// <summary>
    /// Seconds that HidePanel waits after the close button starts the Mask's closing tween, before
    /// it calls Hide.
    /// </summary>
    private float HideTimer = 0.5f;
    private RCPlayerData pd = RCPlayerData.Instance;
    private UIButton Left;
    private UIButton Right;
    private UIButton mBtnClose;
    private UIButton mBtnChoose;
    private UIButton mBtnSkill;
    private UIButton mBtnBuy;
    private UIImage BuyImg;
    private UIImage chooseImg;
    private bool isChange = false;
    private RCMainPanel MainPanel;
    private UIRawImage mRawImg;
    private UIImage RoleName;
    /// <summary>
    /// One-based index of the role on display, from 1 to 5. It must be in that range before the
    /// panel is shown, because initRolePos only fills pos for 1 to 5.
    /// </summary>
    public int ShowId;
    private UIImage SkillImg;
    private UIImage SkillText;
    private UIImage SkillName;
    private UIImage SkillUnLock;
    private List<HpItem> HPItemList = new List<HpItem>();
    private GameObject Hp;
    /// <summary>
    /// Target local position of each model, by model index. MoveTo moves models toward it every
    /// frame, and delyChangePos shifts it by 250 on each switch.
    /// </summary>
    private List<Vector3> pos = new List<Vector3>();
    /// <summary>
    /// Ring of slot x offsets: the shown model sits at PosX[0], the next index at 250, the next at
    /// 500, then -500 and -250, wrapping around the five models.
    /// </summary>
    private List<int> PosX = new List<int>() {0, 250, 500, -500, -250 };
    private float PosY = 200;
    /// <summary>
    /// The shown model rests at y = 50; the others rest at PosY = 200.
    /// </summary>
    private float MPosY = 50;
    public List<UICharacter> pModelList
    {
        get
        {
            return m_lstModel;
        }
    }

    protected override void OnCreate()
    {
        Mask = GetElement<UIImage>("Mask");
        BuyImg = GetElement<UIImage>("Mask/mBtnBuy/Image");
        MainPanel=GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
        Hp = transform.FindChild("Mask/HpList/Hpitem").gameObject;
        Hp.SetActive(false);
        mBtnClose = GetElement<UIButton>("Mask/mBtnClose/Image");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnSkill = GetElement<UIButton>("Mask/Skill/mBtnInChange");
        mBtnSkill.OnBindEventClick(OnButtonClick);
        mBtnBuy = GetElement<UIButton>("Mask/mBtnBuy");
        mBtnBuy.OnBindEventClick(OnButtonClick);
        SkillImg = GetElement<UIImage>("Mask/Skill/Skill/Image");
        SkillText= GetElement<UIImage>("Mask/Skill/SkillText");
        SkillName= GetElement<UIImage>("Mask/Skill/SkillName");
        SkillUnLock= GetElement<UIImage>("Mask/Skill/SkillName/Image");
        Left = GetElement<UIButton>("Mask/mBtnLeftRight/left/Left");
        Left.OnBindEventClick(OnButtonClick);
        Right = GetElement<UIButton>("Mask/mBtnLeftRight/right/Right");
        Right.OnBindEventClick(OnButtonClick);
        mBtnChoose = GetElement<UIButton>("Mask/mBtnChoose");
        mBtnChoose.OnBindEventClick(OnButtonClick);
        RolePos = transform.FindChild("Mask/RoleImge").gameObject;
        Effect=transform.FindChild("Mask/RoleImge/EUI_toolpanel_effect1").gameObject;
        chooseImg = GetElement<UIImage>("Mask/mBtnChoose/Image");
        RoleName = GetElement<UIImage>("Mask/RoleNamge/Image");
        BuyTip = GetElement<UIImage>("Mask/Tip");
    }

    protected override void OnShow()
    {
        // The order matters: InitRole must create the models before initRolePos and RoleShow index
        // into them, and refreshUi reads the ShowId that initRolePos laid out.
        base.Show();
        InitRole();
        initRolePos();
        RoleShow();
        // Matched by UnRegisterNotify in OnHide, so purchase callbacks reach this panel only while
        // it is open.
        PurchaseManager.Instance.RegisterNotify(this);
        initHpItem();
        MainPanel.Common.Hide();
        refreshUi();
        // The first tweener on Mask is the opening animation; the close button plays the second.
        Mask.GetComponents<UITweenerBase>()[0].ResetToBeginning();
        Mask.GetComponents<UITweenerBase>()[0].enabled = true;
        Effect.SetActive(true);
        GetComponent<Canvas>().sortingOrder = 5;
        SingletonNoMono<SystemCaller>.Instance.OnEvent("RoleChangePanel", "0", "0");//打开角色界面
    }

    private void InitRole()
    {
        m_lstModel = new List<UICharacter>();
        m_dicModel = new Dictionary<string, UICharacter>();
        m_lstModelAnim = new List<Animator>();
        mListCharacterEft = new List<UICharacterEft>();
        for (int i = 0; i < modelPrefabsName.Length; i++)
        {
            // Each model gets its own shadow instance, parented to the model further down in this
            // loop.
            GameObject Shdow = Resources.Load("Prefabs/MSHero/UIPanelShadow") as GameObject;
            GameObject go = UnityEngine.Object.Instantiate(Shdow);
            Shdow.GetComponent<MeshRenderer>().sortingOrder = GetComponent<Canvas>().renderOrder +1 ;
            UICharacter character = new UICharacter();
            // The animator is added only when Init succeeds. Later code indexes m_lstModelAnim
            // with the same index as m_lstModel, so the two lists line up only when every Init
            // succeeds.
            if (character.Init(modelPrefabsName[i], RolePos.transform, mModelScale[i]))
            {
                m_lstModelAnim.Add(character.pAnimator);
            }
            character.Hide();
            m_lstModel.Add(character);
            m_dicModel.Add(modelPrefabsName[i].ToString(), character);
            m_lstModel[i].pTransform.localScale = MinRoleScale[i];
            // Child 0 of each model is turned 180 degrees about Y so that it faces the camera.
            m_lstModel[i].pTransform.GetChild(0).localEulerAngles = rolelocalEulerAngles;
            Transform goTrans = go.transform;
            goTrans.SetParent(m_lstModel[i].pTransform);
            goTrans.localPosition = Vector3.zero;
            goTrans.localEulerAngles = new Vector3(-20, 0, 0);
            // The shadow was just parented as the last child, so childCount - 1 reaches it. It
            // gets a per-role scale and a sorting order one above the canvas.
            m_lstModel[i].pTransform.GetChild(m_lstModel[i].pTransform.childCount - 1).transform.localScale= RoleShadowScale[i];
            m_lstModel[i].pTransform.GetChild(m_lstModel[i].pTransform.childCount-1).GetComponent<MeshRenderer>().sortingOrder = GetComponent<Canvas>().renderOrder + 1;
        }
        // Layer 5 is Unity's built-in UI layer.
        this.gameObject.layer = 5;
    }
    /// <summary>
    /// showid is one-based: with showid 2, model index 1 gets MaxRoleScale[1] (158) and the others
    /// keep their small scales.
    /// </summary>
    private void RoleScale(int showid)
    {
        for (int i = 0; i < m_lstModel.Count; i++)
        {
            if (showid-1 == i)
            {
                m_lstModel[i].pTransform.localScale = MaxRoleScale[i];
            }
            else
            {
                m_lstModel[i].pTransform.localScale = MinRoleScale[i];
            }
        }
    }

    /// <summary>
    /// The model at ShowId - 1 goes to the centre, and each other model j goes to PosX[(j - (ShowId
    /// - 1)) mod 5]. For ShowId 3 the x values are -500, -250, 0, 250, 500 for models 0 to 4, with
    /// model 2 at y 50.
    /// </summary>
    private void initRolePos()
    {
        pos.Clear();
        if (ShowId == 1)
        {
            pos=new List<Vector3>() { new Vector3(PosX[0], MPosY, 0), new Vector3(PosX[1], PosY, 0), new Vector3(PosX[2], PosY, 0), new Vector3(PosX[3], PosY, 0), new Vector3(PosX[4], PosY, 0) };
            RoleScale(1);
        }
        else if (ShowId == 2)
        {
            pos = new List<Vector3>() { new Vector3(PosX[4], PosY, 0), new Vector3(PosX[0], MPosY, 0), new Vector3(PosX[1], PosY, 0), new Vector3(PosX[2], PosY, 0), new Vector3(PosX[3], PosY, 0) };
            RoleScale(2);
        }
        else if (ShowId == 3)
        {
            pos = new List<Vector3>() { new Vector3(PosX[3], PosY, 0), new Vector3(PosX[4], PosY, 0), new Vector3(PosX[0], MPosY, 0), new Vector3(PosX[1], PosY, 0), new Vector3(PosX[2], PosY, 0) };
            RoleScale(3);
        }
        else if (ShowId == 4)
        {
            pos = new List<Vector3>() { new Vector3(PosX[2], PosY, 0), new Vector3(PosX[3], PosY, 0), new Vector3(PosX[4], PosY, 0), new Vector3(PosX[0], MPosY, 0), new Vector3(PosX[1], PosY, 0) };
            RoleScale(4);
        }
        else if (ShowId == 5)
        {
            pos = new List<Vector3>() { new Vector3(PosX[1], PosY, 0), new Vector3(PosX[2], PosY, 0), new Vector3(PosX[3], PosY, 0), new Vector3(PosX[4], PosY, 0), new Vector3(PosX[0], MPosY, 0) };
            RoleScale(5);
        }
        // If ShowId is outside 1 to 5, pos is still empty here and the index fails.
        for (int i = 0; i < m_lstModel.Count; i++)
        {
            m_lstModel[i].pTransform.localPosition = pos[i];
        }
    }

    private void initHpItem()
    {
        HPItemList.Clear();
        // Makes five HpItem elements from the Hp template, named "Item10" to "Item14", each given
        // its slot index and the shown role's id.
        for (int i = 0; i < 5; i++)
        {
            HpItem item=AddElement<HpItem>(Hp, string.Format("Item1{0}", i));
            item.Show();
            item.initHpItem(i,ShowId*1000+101);
            HPItemList.Add(item);
        }
    }

    /// <summary>
    /// Calls initHpItem again on the items already in the list, with the current ShowId, without
    /// creating new elements.
    /// </summary>
    private void ClearHpItem()
    {
        for (int i = 0; i < HPItemList.Count; i++)
        {
            HPItemList[i].initHpItem(i, ShowId * 1000 + 101);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == Left.gameObject)//左边切换
        {
            // Switching is allowed only once model 0 has reached its target (MoveTowards lands
            // exactly on it) and no delyChangePos is still pending, so a click in the middle of a
            // slide is ignored.
            if (m_lstModel[0].pTransform.localPosition.x == pos[0].x && !IsInvoking("delyChangePos"))
            {
                isChange = true;
                // ShowId changes right away in ChangeLeftRight, and 0.1 s later delyChangePos
                // reads the new value to decide which model gets the centre y.
                Invoke("delyChangePos",0.1f);
                ChangeLeftRight(false);
            }
        }
        else if (go == Right.gameObject) //右边切换
        {
            if (m_lstModel[0].pTransform.localPosition.x == pos[0].x && !IsInvoking("delyChangePos"))
            {
                isChange = false;
                Invoke("delyChangePos", 0.1f);
                // The Right button passes true, which increases ShowId in ChangeLeftRight.
                ChangeLeftRight(true);
            }
        }
        else if (go == mBtnClose.gameObject)//关闭
        {
            MainPanel.Common.Show();
            Mask.GetComponents<UITweenerBase>()[1].ResetToBeginning();
            Mask.GetComponents<UITweenerBase>()[1].enabled = true;
            // Hide waits HideTimer seconds so that the Mask's closing tween can play first.
            StartCoroutine(HidePanel(HideTimer));
            Effect.SetActive(false);
        }
        else if (go == mBtnSkill.gameObject)//角色技能界面
        {
            var UI = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCToolPanel>();
            if (UI != null)
            {
                UI.Roleid = ShowId;
                UI.Show();
            }
            SEHGameData.Instance.pIsChangePanel = true;
            SingletonNoMono<SystemCaller>.Instance.OnEvent("RoleChangePanel", "GoToToolPanel", "0");//打开商品界面
            Hide();
        }
        else if(go == mBtnChoose.gameObject)//选择
        {
            selectRole();
            // ChangeRoelSale3Trigger plays on the shown model once it becomes the in-game role.
            m_lstModelAnim[ShowId - 1].SetTrigger("ChangeRoelSale3Trigger");
        }
        else if(go== mBtnBuy.gameObject)//角色未解锁便捷购买
        {
            // Only roles 2 to 5 have purchase items: 2101 orders 12, 3101 orders 11, 4101 orders
            // 13 and 5101 orders 14. Role 1101 orders nothing. onPurchaseSuccessed maps the same
            // numbers back.
            if((ShowId*1000+101) == 2101)
            {
                PurchaseManager.Instance.OrderItem(12);
            }
            else if((ShowId * 1000 + 101) == 3101)
            {
                PurchaseManager.Instance.OrderItem(11);
            }
            else if ((ShowId * 1000 + 101) == 4101)
            {
                PurchaseManager.Instance.OrderItem(13);
            }
            else if ((ShowId * 1000 + 101) == 5101)
            {
                PurchaseManager.Instance.OrderItem(14);
            }
        }
    }
    private void selectRole()//选择角色
    {
        // The role manager takes a zero-based index, while ShowId is one-based.
        SingletonNoMono<RCUILogic>.Instance.GetRoleManager().ChangeRoleId(ShowId - 1);
        // The model name that the role manager reports must parse as an integer; int.Parse throws
        // otherwise. It is stored as a role id such as 3101.
        pd.pInGameModelName = int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName());
        chooseImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", "jsqh_4")));
        mBtnChoose.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "anniu_1")));
        // The chosen role also sets the map: MapId equals ShowId, and OnHide lays out the map
        // positions from it.
        pd.MapId = ShowId;
    }
    private void ChangeLeftRight(bool isLeft)//切换选择
    {
        // ShowId wraps around at both ends: decreasing from 1 gives 5, and increasing from 5 gives
        // 1.
        if (!isLeft)
        {
            if (ShowId <= 1)
            {
                ShowId = 5;
            }
            else
            {
                ShowId--;
            }
        }
        else
        {
            if (ShowId >= 5)
            {
                ShowId = 1;
            }
            else
            {
                ShowId++;
            }
        }
        refreshUi();
        // The equipped role takes precedence. With 2101 equipped and ShowId 2, model 1 gets Sale1
        // rather than Sale2; with ShowId 3, model 2 gets Sale2 and all the others get Sale1.
        for (int i = 0; i < 5; i++)
        {
            if (pd.pInGameModelName == ((i + 1) * 1000 + 101))
            {
                m_lstModelAnim[i].SetTrigger("ChangeRoelSale1Trigger");
            }
            else if (ShowId - 1 == i)
            {
                m_lstModelAnim[i].SetTrigger("ChangeRoelSale2Trigger");
            }
            else
            {
                m_lstModelAnim[i].SetTrigger("ChangeRoelSale1Trigger");
            }
        }
        SingletonNoMono<SystemCaller>.Instance.OnEvent("RoleChangePanel", "changeRole", "0");
    }

    private void refreshUi()
    {
        // Skill widgets and purchase widgets depend on two separate checks: AllClothUnLock for the
        // skill area, GetRoleUnlock for buy versus choose.
        if (pd.AllClothUnLock(ShowId * 1000 + 101))
        {
            SkillText.Hide();
            SkillImg.Show();
            SkillName.Show();
            // Sprite names are built from the role id; for ShowId 3 this gives "SkillName_3101"
            // and "Skill_3101".
            SkillName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", string.Format("SkillName_{0}", ShowId * 1000 + 101))));
            SkillUnLock.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", string.Format("Skill_{0}", ShowId * 1000 + 101))));
        }
        else
        {
            SkillText.Show();
            SkillName.Hide();
            BuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", string.Format("Buy_{0}", (ShowId * 1000 + 101)))));
            SkillImg.Hide();
        }
        if(pd.GetRoleUnlock(ShowId * 1000 + 101))
        {
            BuyTip.Hide();
            mBtnBuy.Hide();
            mBtnChoose.Show();
            // When the shown role is already the in-game role, the choose button gets the same
            // sprites that selectRole sets; otherwise it gets the other pair.
            if (pd.pInGameModelName== ShowId * 1000 + 101)
            {
                chooseImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", "jsqh_4")));
                mBtnChoose.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "anniu_1")));
            }
            else
            {
                chooseImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", "jsqh_5")));
                mBtnChoose.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "anniu_2")));
            }
        }
        else
        {
            BuyTip.Show();
            // This sprite name uses ShowId itself, for example "BuyTip_3", not the role id used by
            // the other sprites.
            BuyTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", string.Format("BuyTip_{0}", ShowId))));
            mBtnBuy.Show();
            mBtnChoose.Hide();
        }
        SkillImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCToolPanel/{0}", "roleSkill_"+(ShowId * 1000 + 101))));
        RoleName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCChangeRolePanel/{0}", "rolename_" + (ShowId * 1000 + 101))));
    }

    private void RoleShow()//进来播放动画
    {
        // Assumes exactly five models and five animators, which InitRole provides only when every
        // Init succeeded.
        for (int i = 0; i < 5; i++)
        {
            m_lstModel[i].Show();
            m_lstModelAnim[i].SetTrigger("ChangeRoelSale1Trigger");
        }
    }
    protected override void OnHide()
    {
        base.OnHide();
        PurchaseManager.Instance.UnRegisterNotify(this);
        // Releases the models and empties the lists, so a second OnDestroy call finds nothing left
        // to release.
        OnDestroy();
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        MainPanel.LevelMap();
        MainPanel.TipShow();
        // Lays out the maps 600 units apart around pd.MapId, using the same cyclic pattern as
        // PosX. For MapId 3 the x values are -1200, -600, 0, 600, 1200, which puts map 3 at 0.
        if (pd.MapId == 1)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(0, 0, 0), new Vector3(600, 0, 0), new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0) };
        }
        else if (pd.MapId == 2)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(-600, 0, 0), new Vector3(0, 0, 0), new Vector3(600, 0, 0), new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0) };
        }
        else if(pd.MapId == 3)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0), new Vector3(0, 0, 0), new Vector3(600, 0, 0), new Vector3(1200, 0, 0) };
        }
        else if(pd.MapId == 4)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0), new Vector3(0, 0, 0), new Vector3(600, 0, 0) };
        }
        else if(pd.MapId == 5)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(600, 0, 0), new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0), new Vector3(0, 0, 0) };
        }
        MainPanel.ChangePoint();
        SEHGameData.Instance.ShowAdvertisemenPanel();
    }
    void OnDestroy()
    {
        foreach (var importCharacter in m_lstModel)
        {
            importCharacter.Release();
        }

        m_lstModel.Clear();
        foreach (KeyValuePair<string, UICharacter> pair in m_dicModel)
        {
            pair.Value.Release();
        }
        
        m_dicModel.Clear();

        m_lstModelAnim.Clear();
        foreach (var importCharacterEft in mListCharacterEft)
        {
            importCharacterEft.Release();
        }
        mListCharacterEft.Clear();
    }

    /// <summary>
    /// MoveTowards at 1000 units per second covers one 250-unit step in 0.25 s, and it stops
    /// exactly on the target, which the switch guard in OnButtonClick relies on.
    /// </summary>
    private void MoveTo()
    {
        for (int i = 0; i < m_lstModel.Count; i++)
        {
            m_lstModel[i].pTransform.localPosition = Vector3.MoveTowards(m_lstModel[i].pTransform.localPosition, pos[i], Time.deltaTime * 1000);

        }
    }

    /// <summary>
    /// isChange false (Right) moves every target 250 to the left, and true (Left) moves it 250 to
    /// the right. Positions are read before the shift, while the models are at rest. Example: from
    /// ShowId 1, Right gives targets -250, 0, 250, -750, -250 - 250 = -500. On the next Right, the
    /// model at -750 first jumps to 500 and then aims for 250.
    /// </summary>
    private void delyChangePos()
    {
        if (!isChange)
        {
            for (int i = 0; i < m_lstModel.Count; i++)
            {
                // A model parked off-screen at -750 or beyond jumps to 500 on the other side
                // before its new target is set.
                if (m_lstModel[i].pTransform.localPosition.x<=-700)
                {
                    m_lstModel[i].pTransform.localPosition = new Vector3(500, m_lstModel[i].pTransform.localPosition.y, m_lstModel[i].pTransform.localPosition.z);
                }
                // The model now near x 0 is leaving the centre. It restarts the UITweenScale at
                // index 1 and the tweener at index 3; these indices depend on the component order
                // in the model prefab.
                if (m_lstModel[i].pTransform.localPosition.x <10)
                {
                    if (m_lstModel[i].pTransform.localPosition.x > -10)
                    {
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[1].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[1].enabled = true;
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[3].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[3].enabled = true;
                    }
                }
                // The model near 250 is about to move into the centre. It restarts the
                // UITweenScale at index 0 and the tweener at index 2.
                if (m_lstModel[i].pTransform.localPosition.x <= 250)
                {
                    if (m_lstModel[i].pTransform.localPosition.x >= 240)
                    {
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[0].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[0].enabled = true;
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[2].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[2].enabled = true;
                    }
                }
                // ShowId was already updated by ChangeLeftRight, so this index is the model that
                // is arriving at the centre, and it gets the lower y.
                if(i== ShowId - 1)
                {
                    pos[i] = new Vector3(m_lstModel[i].pTransform.localPosition.x - 250, MPosY, m_lstModel[i].pTransform.localPosition.z);
                }
                else
                {
                    pos[i] = new Vector3(m_lstModel[i].pTransform.localPosition.x - 250, PosY, m_lstModel[i].pTransform.localPosition.z);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_lstModel.Count; i++)
            {
                // This is the mirror of the Right case: models at 700 or beyond jump to -500, and
                // the model near -250 is the one moving into the centre.
                if (m_lstModel[i].pTransform.localPosition.x >= 700)
                {
                    m_lstModel[i].pTransform.localPosition = new Vector3(-500, m_lstModel[i].pTransform.localPosition.y, m_lstModel[i].pTransform.localPosition.z);
                }
                if (m_lstModel[i].pTransform.localPosition.x < 10)
                {
                    if (m_lstModel[i].pTransform.localPosition.x > -10)
                    {
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[1].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[1].enabled = true;
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[3].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[3].enabled = true;
                    }
                }
                if (m_lstModel[i].pTransform.localPosition.x <= -250)
                {
                    if (m_lstModel[i].pTransform.localPosition.x >= -260)
                    {
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[0].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenScale>()[0].enabled = true;
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[2].ResetToBeginning();
                        m_lstModel[i].pTransform.GetComponents<UITweenerBase>()[2].enabled = true;
                    }
                }
                if (i == ShowId - 1)
                {
                    pos[i] = new Vector3(m_lstModel[i].pTransform.localPosition.x + 250, MPosY, m_lstModel[i].pTransform.localPosition.z);
                }
                else
                {
                    pos[i] = new Vector3(m_lstModel[i].pTransform.localPosition.x + 250, PosY, m_lstModel[i].pTransform.localPosition.z);
                }
            }
        }
        // Re-initialises the existing HP items with the new ShowId, then calls initHpItem, which
        // clears the list and adds five new elements.
        ClearHpItem();
        initHpItem();
    }

    void Update()
    {
        MoveTo();
    }

    /// <summary>
    /// Unlocks the role and its map, hides the third-from-last child of that map's button, then
    /// calls refreshUi before selectRole, which is the reverse of the order in onPurchaseSuccessed.
    /// </summary>
    private void UnLockRole(int roleid,int mapid)
    {
        pd.SetRoleUnLock(roleid);
        pd.setUnLockMap(mapid);
        MainPanel.mBtnMap.transform.GetChild(mapid - 1).GetChild(MainPanel.mBtnMap.transform.GetChild(mapid - 1).childCount - 3).gameObject.SetActive(false);
        m_lstModelAnim[ShowId - 1].SetTrigger("ChangeRoelSale3Trigger");
        this.refreshUi();
        this.selectRole();
    }

    /// <summary>
    /// Each item type unlocks a fixed role and map pair and hides the third-from-last child of that
    /// map's button in MainPanel.mBtnMap. Afterwards it selects and animates whichever role ShowId
    /// currently points at.
    /// </summary>
    public void onPurchaseSuccessed(int type)
    {
        if (type == 12)//解锁华华
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("RoleChangePanel", "BuyRole", "2");
            pd.SetRoleUnLock(2101);
            pd.setUnLockMap(2);
            MainPanel.mBtnMap.transform.GetChild(1).GetChild(MainPanel.mBtnMap.transform.GetChild(1).childCount - 3).gameObject.SetActive(false);
        }
        else if(type == 11)//解锁白白
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("RoleChangePanel", "BuyRole", "3");
            pd.SetRoleUnLock(3101);
            pd.setUnLockMap(3);
            MainPanel.mBtnMap.transform.GetChild(2).GetChild(MainPanel.mBtnMap.transform.GetChild(2).childCount - 3).gameObject.SetActive(false);
        }
        else if (type == 13)//解锁菲菲
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("RoleChangePanel", "BuyRole", "4");
            pd.SetRoleUnLock(4101);
            pd.setUnLockMap(4);
            MainPanel.mBtnMap.transform.GetChild(3).GetChild(MainPanel.mBtnMap.transform.GetChild(3).childCount - 3).gameObject.SetActive(false);
        }
        else if (type == 14)//解锁元宝
        {
            SingletonNoMono<SystemCaller>.Instance.OnEvent("RoleChangePanel", "BuyRole", "5");
            pd.SetRoleUnLock(5101);
            pd.setUnLockMap(5);
            MainPanel.mBtnMap.transform.GetChild(4).GetChild(MainPanel.mBtnMap.transform.GetChild(4).childCount - 3).gameObject.SetActive(false);
        }
        // An unknown type skips every branch above but still runs this trigger and selects the
        // current role.
        m_lstModelAnim[ShowId - 1].SetTrigger("ChangeRoelSale3Trigger");
        this.selectRole();
        this.refreshUi();
    }

    public void onPurchaseFailed()
    {
        // A failed purchase only logs; no unlock or selection happens.
        Debug.Log("购买失败");
    }

    /// <summary>
    /// Runs as a coroutine on this panel, waiting `time` seconds before hiding it.
    /// </summary>
    private IEnumerator HidePanel(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }
}
