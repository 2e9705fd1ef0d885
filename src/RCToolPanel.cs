/*
 * Runs the outfit screen, where the player steps through five playable characters and views,
 * unlocks and buys each one's eight outfits. Each time it is shown it builds all five character
 * models with shadows under RolePos. It then creates the outfit cells for the current Roleid and
 * plays the entry tweens. The left and right buttons cycle Roleid, which drives which model is
 * visible and which outfit ids the cells show. Closing copies the in-game character's outfit state
 * back, plays the exit tween, hides the panel after a delay and releases the models in OnHide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RCToolPanel : UIBoxBase{
    private List<UICharacter> m_lstModel;
    private Dictionary<string, UICharacter> m_dicModel;
    public List<Animator> m_lstModelAnim;
    private List<UICharacterEft> mListCharacterEft;
    /// <summary>
    /// Entry i is the model code for Roleid i + 1 (Roleid * 1000 + 101), so the order here must
    /// match that formula. mModelScale is passed to Init at the same index.
    /// </summary>
    private readonly string[] modelPrefabsName = { "1101", "2101", "3101", "4101", "5101" };
    private readonly float[] mModelScale = { 1.4f, 1.6f, 1.4f, 1.4f, 1.4f };
    private GameObject RolePos;
    private GameObject Effect;
    /// <summary>
    /// Applied as localScale after Init, so it overrides whatever scale Init set from mModelScale.
    /// </summary>
    private List<Vector3> RoleScale = new List<Vector3>() { new Vector3(1.3f, 1.3f, 1.3f), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1.6f, 1.6f, 1.6f), new Vector3(1.5f, 1.5f, 1.5f) };
    /// <summary>
    /// Local scale of each model's shadow quad, relative to the already scaled model.
    /// </summary>
    private List<Vector3> RoleShadowScale = new List<Vector3>() {new Vector3 (0.2f, 0.1f, 0.1f), new Vector3(0.18f, 0.1f, 0.1f), new Vector3(0.18f, 0.1f, 0.1f), new Vector3(0.18f, 0.1f, 0.1f), new Vector3(0.18f, 0.1f, 0.1f)};
    private List<Vector3> roleRotation = new List<Vector3>() { new Vector3(-20, 0, 0), new Vector3(-20, 0, 0), new Vector3(-20, 0, 0), new Vector3(-20, 0, 0), new Vector3(-20, 0, 0) };

    UIImage Mask;
    UIImage Top;
    UIImage ClothMover;
    UIImage LeftMover;
    UIImage RightMover;

    float HideTimer = 0.5f;
    /// <summary>
    /// Captured once when the panel is constructed and shared by every method below.
    /// </summary>
    RCPlayerData pd = RCPlayerData.Instance;

    public List<UICharacter> pModelList{
        get{
            return m_lstModel;
        }
    }
    UIButton mBtnLeft;
    UIButton mBtnRight;

    /// <summary>
    /// Selected character, kept in 1..5. It indexes pModelList and m_lstModelAnim as Roleid - 1 and
    /// builds outfit ids as Roleid * 10 + n.
    /// </summary>
    public int Roleid;

    List<ClothItem> ClothItemList = new List<ClothItem>();
    List<GameObject> ClothObjectList = new List<GameObject>();
    GameObject Cloth;

    protected override void OnCreate(){
        Mask = GetElement<UIImage>("Mask");
        Top = GetElement<UIImage>("Mask/Top");
        ClothMover = GetElement<UIImage>("Mask/Cloth");
        LeftMover = GetElement<UIImage>("Mask/mBtnLeft");
        RightMover = GetElement<UIImage>("Mask/mBtnRight");
        skillImg = GetElement<UIImage>("Mask/Cloth/SkillBg/Skill/SkillImg");
        skillNameImg = GetElement<UIImage>("Mask/Cloth/SkillBg/SkillName");
        RoleClothNmame = GetElement<UIImage>("Mask/Cloth/ClothBg1/Name");
        activation = GetElement<UIImage>("Mask/Cloth/SkillBg/activation");

        mBtnClose = GetElement<UIButton>("Mask/Top/mBtnClose");
        mBtnClose.OnBindEventClick(ButtonClick);

        Cloth = transform.FindChild("Mask/Cloth/ClothItem/Cloth").gameObject;
        Cloth.SetActive(false);

        mUICoinDiamond = GetElement<UICoinDiamond>("Mask/Top/UICoinDiamond");

        mBtnLeft = GetElement<UIButton>("Mask/mBtnLeft/mBtnLeft");
        mBtnLeft.OnBindEventClick(ButtonClick);
        mBtnRight = GetElement<UIButton>("Mask/mBtnRight/mBtnRight");
        mBtnRight.OnBindEventClick(ButtonClick);

        mBtnBuy = GetElement<UIButton>("Mask/BuyBtn");
        mBtnBuy.OnBindEventClick(ButtonClick);
        BuyImg = GetElement<UIImage>("Mask/BuyBtn/prop");
        BuyText = GetElement<UIText>("Mask/BuyBtn/Num");
        RoleText = GetElement<UIText>("Mask/RoleName/Text");
        RoleTextBg = GetElement<UIImage>("Mask/RoleName");
        TipImg = GetElement<UIImage>("Mask/Tip");

        RolePos = transform.FindChild("Mask/RolePos").gameObject;
        Effect = transform.FindChild("Mask/RolePos/EUI_toolpanel_effect1").gameObject;
    }

    private void InitRole(){

        m_lstModel = new List<UICharacter>();
        m_dicModel = new Dictionary<string, UICharacter>();
        m_lstModelAnim = new List<Animator>();

        // 创建角色
        mListCharacterEft = new List<UICharacterEft>();

        // Every pass makes one model and one shadow, so after the loop model i belongs to Roleid i
        // + 1.
        for (int i = 0; i < modelPrefabsName.Length; i++)
        {
            GameObject shadow = Resources.Load("Prefabs/MSHero/UIPanelShadow") as GameObject;
            GameObject shadowObject = GameObject.Instantiate(shadow);
            shadow.GetComponent<MeshRenderer>().sortingOrder = 3;

            UICharacter model = new UICharacter();

            // The animator is added only when Init succeeds. ClothShow indexes this list by Roleid
            // - 1, which lines up with the models only while every Init succeeds.
            if (model.Init(modelPrefabsName[i], RolePos.transform, mModelScale[i]))
            {
                m_lstModelAnim.Add(model.pAnimator);
            }

            model.Hide();
            m_lstModel.Add(model);
            m_dicModel.Add(modelPrefabsName[i].ToString(), model);
            m_lstModel[i].pTransform.localScale = RoleScale[i];
            m_lstModel[i].pTransform.localEulerAngles = new Vector3(-15, 0f, 0f);

            Transform tran = shadowObject.transform;
            tran.SetParent(m_lstModel[i].pTransform);
            tran.localPosition = Vector3.zero;
            tran.localEulerAngles = new Vector3(-20, 0f, 0f);

            // SetParent appends the shadow as the model's last child, so GetChild(childCount - 1)
            // reaches the shadow just attached.
            m_lstModel[i].pTransform.GetChild(m_lstModel[i].pTransform.childCount - 1).transform.localScale = RoleShadowScale[i];

            m_lstModel[i].pTransform.GetChild(m_lstModel[i].pTransform.childCount - 1).GetComponent<MeshRenderer>().sortingOrder = 3;
        }

        
        // Layer 5 is Unity's built-in UI layer.
        gameObject.layer = 5;
    }

    /// <summary>
    /// Creates cells Item11 to Item18 under the Cloth template. Each gets outfit id i + Roleid *
    /// 10, so Roleid 2 yields 21 to 28.
    /// </summary>
    private void initClothItem(){
        ClothItemList.Clear();
        for (int i = 1; i <= 8; i++){
            var item = AddElement<ClothItem> (Cloth, string.Format ("Item1{0}", i));
            item.Show();
            item.initCloth(i + Roleid * 10, Roleid);
            ClothItemList.Add(item);
        }
    }

    protected override void OnHide(){
        base.OnHide();
        // Releases every model and effect built by InitRole, so the next OnShow rebuilds them from
        // scratch.
        OnDestroy();
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        pd.NewClothid.Clear();
        RCMainPanel rc = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
        rc.TipShow();
        SEHGameData.Instance.ShowAdvertisemenPanel();
    }
        
    void OnDestroy(){
        foreach (var item in m_lstModel){
            item.Release();
        }

        m_lstModel.Clear();

        foreach (var item in m_dicModel){
            item.Value.Release();
        }

        m_dicModel.Clear();
        m_lstModelAnim.Clear();


        foreach (var item in mListCharacterEft){
            item.Release();
        }

        mListCharacterEft.Clear();
    }

    protected override void OnShow(){
        base.OnShow();

        // Order matters. The models must exist before pModelList[Roleid - 1] is shown, and the
        // cells must exist before the TipShow loop indexes all eight. Roleid must already be 1..5
        // here.
        InitRole();
        initClothItem();
        SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurSkin();
        RefreshUI();
        // Tweener 0 on Mask is the entry animation; ButtonClick plays tweener 1 as the exit.
        Mask.GetComponents<UGUI.UITweenerBase>() [0].ResetToBeginning();
        Mask.GetComponents<UGUI.UITweenerBase>() [0].enabled = true;
        Top.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        Top.GetComponent<UGUI.UITweenerBase>().enabled = true;
        ClothMover.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        ClothMover.GetComponent<UGUI.UITweenerBase>().enabled = true;
        LeftMover.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        LeftMover.GetComponent<UGUI.UITweenerBase>().enabled = true;
        RightMover.GetComponent<UGUI.UITweenerBase>().ResetToBeginning();
        RightMover.GetComponent<UGUI.UITweenerBase>().enabled = true;
        pModelList[Roleid - 1].Show();
        Effect.SetActive(true);

        for (int i = 0; i < 8; i++){
            ClothItemList[i].TipShow(Roleid);
        }


        RoleTextBg.Hide();
        mBtnBuy.Hide();

        // Reports the panel opening only when it was reached from the main panel button; OnHide
        // resets that flag.
        if (SEHGameData.Instance.IsClickMainPanelBtn){
            SingletonNoMono<SystemCaller>.Instance.OnEvent("ToolPanel", "0", "0");
        }
        
    }

    void RefreshUI(){
        // Sprite names come from the current model code, e.g. Roleid 3 gives roleSkill_3101,
        // Name_3101 and ClothName_3101.
        skillImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCToolPanel/{0}", "roleSkill_" + (Roleid * 1000 + 101))));
        skillNameImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCToolPanel/{0}", "Name_" + (Roleid * 1000 + 101))));
        RoleClothNmame.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCToolPanel/{0}", "ClothName_" + (Roleid * 1000 + 101))));
        // Picks hz_6 when every outfit of this character is unlocked and hz_7 otherwise.
        if (pd.AllClothUnLock(Roleid * 1000 + 101)){
            activation.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCToolPanel/{0}", "hz_6")));
        }else{
            activation.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCToolPanel/{0}", "hz_7")));
        }
    }

    void ButtonClick(GameObject go){
        if (go == mBtnClose.gameObject){
			// Closing returns to the role change panel when it was opened from there, otherwise to
			// the main panel's common view.
			if(SEHGameData.Instance.pIsChangePanel)
			{
				RCRoleChangePanel changePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRoleChangePanel>();
				if (changePanel != null)
				{
					changePanel.Show();
				}
				SEHGameData.Instance.pIsChangePanel = false;
			}else{
				RCMainPanel rc = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
				rc.Common.Show();
			}
            // Maps the in-game model code to its slot, e.g. 3101 gives (3101 - 101) / 1000 - 1 =
            // 2. It then re-applies fields 1 to 4 of that '|'-separated ClothList entry as the
            // worn outfit.
            SingletonNoMono<RCUILogic>.Instance.GetRoleManager().ReflashCloth(pd.ClothList[(pd.pInGameModelName - 101) / 1000 - 1].Split('|')[1],
                                                                                      pd.ClothList[(pd.pInGameModelName - 101) / 1000 - 1].Split('|')[2],
                                                                                      pd.ClothList[(pd.pInGameModelName - 101) / 1000 - 1].Split('|')[3],
                                                                                      pd.ClothList[(pd.pInGameModelName - 101) / 1000 - 1].Split('|')[4]);
            // Copies the changed ownership state for the in-game character into the owned list for
            // that slot.
            pd.ClothHadList[(pd.pInGameModelName - 101) / 1000 - 1] = pd.ClothChangeHadList[(pd.pInGameModelName - 101) / 1000 - 1];
            Mask.GetComponents<UGUI.UITweenerBase>()[1].ResetToBeginning();
            Mask.GetComponents<UGUI.UITweenerBase>()[1].enabled = true;
            // The panel is hidden HideTimer seconds later so the exit tween can play first.
            StartCoroutine(HidePanel(HideTimer));
            Effect.SetActive(false);
        }else if (go == mBtnLeft.gameObject){
            ChangeRole(true);
        }
        else if (go == mBtnRight.gameObject){
            ChangeRole(false);
        }
        else if (go == mBtnBuy.gameObject){
            // Outfits can only be bought for characters the player owns. The selected outfit's
            // config key is Roleid * 10 + pClothid, and its cell is at index pClothid - 1.
            if (pd.GetRoleUnlock(Roleid * 1000 + 101) == true){
                if (pd.IsPropEnough(ConfigDataT<Clothdata>.dataMap[Roleid * 10 + SEHGameData.Instance.pClothid].costType, ConfigDataT<Clothdata>.dataMap[Roleid * 10 + SEHGameData.Instance.pClothid].costNum)){
                    pd.GetUnLockCloth(Roleid * 1000 + 101, SEHGameData.Instance.pClothid);
                    // Runs only when the cost check passes; otherwise nothing is unlocked, but the
                    // buy event is still reported below.
                    ClothItemList[SEHGameData.Instance.pClothid - 1].ChangeCloth();
                    pd.NewCloth = false;
                }
                SingletonNoMono<SystemCaller>.Instance.OnEvent("ToolPanel", "BuyCloth", "0");

            }else{
                // Shown in place of the purchase when the character itself is still locked.
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.ToolPanel, "   你尚未获得该角色哦！ 可以前往<color=#FF4808>角色界面</color>购买或者<color=#168EEA>升级小地图</color>来解锁角色。"
                                                                                                  );
            }

        }
    }

    IEnumerator HidePanel(float time){
        yield return new WaitForSeconds(time);
        Hide();
    }

    void ChangeRole(bool isleft){
        // Wraps around at the ends: left from 1 goes to 5, right from 5 goes to 1.
        if (isleft){
            if (Roleid > 1){
                Roleid--;
            }else{
                Roleid = 5;
            }
        }else{
            if (Roleid < 5){
                Roleid++;
            }else{
                Roleid = 1;
            }
        }
        mBtnBuy.Hide();
        RefreshUI();
        RoleTextBg.Hide();
        // Exactly one model stays visible, the one at index Roleid - 1.
        for (int i = 1; i <= 5; i++){
            if (i == Roleid){
                pModelList[i - 1].Show();
            }else{
                pModelList[i - 1].Hide();
            }
        }
        // Each cell's tip is hidden before being re-evaluated for the new character.
        for (int i = 0; i < 8; i++){
            ClothItemList[i].TipHide();
            ClothItemList[i].TipShow(Roleid);
        }
        ClothShow();
        TipImg.Hide();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("ToolPanel", "ChangeRole", "0");
    }

    /// <summary>
    /// Every frame, refreshes the currency display and re-initialises all eight cells with ids
    /// Roleid * 10 + 1 + i. That is the same 11..18-style range initClothItem uses, so a role
    /// change shows up in the cells on the next frame.
    /// </summary>
    void Update(){
        mUICoinDiamond.UpdatePlayerInfo(pd);
        for (int i = 0; i < 8; i++){
            ClothItemList[i].initCloth(Roleid * 10 + 1 + i, Roleid);
        }
    }

    void ClothShow(){
        // The random value selects one of three outfit idle triggers on the current character's
        // animator.
        int ramIndex = RandomHelper.GetRandom(1, 3);
        if (ramIndex == 1){
            m_lstModelAnim[Roleid - 1].SetTrigger("ClothIdle1");
        }else if (ramIndex == 2){
            m_lstModelAnim[Roleid - 1].SetTrigger("ClothIdle2");
        }else if (ramIndex == 3){
            m_lstModelAnim[Roleid - 1].SetTrigger("ClothIdle3");
        }
    }

    UIButton mBtnClose;
    UICoinDiamond mUICoinDiamond;

    UIImage skillImg;
    UIImage skillNameImg;
    UIImage RoleClothNmame;
    public UIImage activation;

    /// <summary>
    /// Hidden on every show and on every role change.
    /// </summary>
    public UIButton mBtnBuy;
    public UIImage BuyImg;
    public UIText BuyText;
    public UIText RoleText;
    public UIImage RoleTextBg;
    public UIImage TipImg;

}
