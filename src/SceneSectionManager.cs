/*
 * Coordinates one level run. It loads configuration and light-map data, prepares the sky, builds
 * and starts the common road, and switches the player between the common section and the Space and
 * Award sections. Start-up is split into many small InitStep methods, and each one forwards one
 * step to CfgCollectorManager, SkyBoxLogic or CommonSectionLogic. After that, mSectionState
 * decides which of three section logic singletons receives the forwarded road, prop and recycle
 * calls: CommonSectionLogic, SpaceSectionLogic, or SubwaySectionLogic for Award. Update runs only
 * once ActionStart is true. Entering Space or Award saves the player's common position and lifts
 * the player, sky and camera to TheGlobalVariable.SpaceHeight; the return methods reverse this.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Scene章节管理器
/// 每张地图都可以来实现地势的创建,
/// </summary>
public class SceneSectionManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in InitStep1 rather than in a Unity callback, so Instance stays null until
    /// InitStep1 has run.
    /// </summary>
    private static SceneSectionManager mInstance = null;
    /// <summary>
    /// mPickCoin and mPickMagent are zeroed in InitStep1; otherwise this class changes them only
    /// through their properties.
    /// </summary>
    private int mPickCoin;
    private int mPickFruit;
    private int mPickMagent;

    //角色状态
    private int mSideImpact;
    private int mTrampoline;
    private int mSprint;

    /// <summary>
    /// RoleState and RolePosition are refreshed on each Update while ActionStart is true, so
    /// between updates they hold the last sampled values.
    /// </summary>
    private int RoleState;
    private Vector3 RolePosition;
    /// <summary>
    /// Snapshot of RolePosition taken when entering Space or Award; the return methods move the
    /// player back to it.
    /// </summary>
    private Vector3 CommonRolePosition;

    /// <summary>
    /// Set when entering and cleared when leaving the Space or Award section respectively.
    /// </summary>
    private bool SpaceSectionFlag;
    private bool AwardSectionFlag;
    /// <summary>
    /// Gates Update. StartGamePre sets it to true and Release sets it to false.
    /// </summary>
    private bool ActionStart;

    /// <summary>
    /// Bitmask built by RandomPropFunc, with one bit per prop type index; it is reset to 0 each
    /// time RandomPropFlag is raised.
    /// </summary>
    public int RandomPropGroup;
    public bool RandomPropFlag;
    /// <summary>
    /// With a value of 3, the mask must reach 7 (bits 0, 1 and 2). With any other value it must
    /// equal exactly 1.
    /// </summary>
    public int RandomPropMax = 1;//方便区别水下和1关通用随机道具

    /// <summary>
    /// 1是1关 2是飞机
    /// </summary>
    public int UseMode = 1;

    /// <summary>
    /// Section路况状态
    /// </summary>
    private SectionState mSectionState;

    //外观变换
    private ControlChangeScript sscript;



    public static SceneSectionManager Instance
    {
        get { return mInstance; }
    }

    public int pPickCoin
    {
        get { return mPickCoin; }
        set { mPickCoin = value; }
    }

    public int pPickFruit
    {
        get { return mPickFruit; }
        set { mPickFruit = value; }
    }

    public int pPickMagent
    {
        get { return mPickMagent; }
        set { mPickMagent = value; }
    }

    public int pSideImpact
    {
        get { return mSideImpact; }
        set { mSideImpact = value; }
    }

    public int pTrampoline
    {
        get { return mTrampoline; }
        set { mTrampoline = value; }
    }

    public int pSprint
    {
        get { return mSprint; }
        set { mSprint = value; }
    }

    public void SetActionStart(bool flag)
    {
        ActionStart = flag;
    }

    public SectionState pSectionState
    {
        get { return mSectionState; }
    }

    /// <summary>
    /// Player placement for Space and Award: x and z are 0, and the height is the same SpaceHeight
    /// that the sky and camera are moved to.
    /// </summary>
    static Vector3 SpaceRolePosition = new Vector3(0, TheGlobalVariable.SpaceHeight, 0);

    #region 章节汇总 Section Logic Summary

    /// <summary>
    /// First start-up step. It publishes the singleton and resets counters, section flags and the
    /// random-prop mask, then begins light-map loading, which InitStep1_1 to InitStep1_20 continue
    /// one step each.
    /// </summary>
    public void InitStep1()
    {
        mInstance = this;

        mPickCoin = 0;
        mSideImpact = 0;
        mTrampoline = 0;
        mSprint = 0;
        mPickMagent = 0;

        SpaceSectionFlag = false;
        AwardSectionFlag = false;

        RandomPropGroup = 0;
        RandomPropFlag = false;

        CfgCollectorManager.Instance.InitLightMapData();
    }

    public void InitStep1_1()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep1();
    }

    public void InitStep1_2()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep2();
    }

    public void InitStep1_3()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep3();
    }

    public void InitStep1_4()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep4();
    }

    public void InitStep1_5()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep5();
    }

    public void InitStep1_6()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep6();
    }

    public void InitStep1_7()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep7();
    }

    public void InitStep1_8()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep8();
    }

    public void InitStep1_9()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep9();
    }

    public void InitStep1_10()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep10();
    }

    public void InitStep1_11()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep11();
    }

    public void InitStep1_12()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep12();
    }

    public void InitStep1_13()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep13();
    }

    public void InitStep1_14()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep14();
    }

    public void InitStep1_15()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep15();
    }

    public void InitStep1_16()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep16();
    }

    public void InitStep1_17()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep17();
    }

    public void InitStep1_18()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep18();
    }

    public void InitStep1_19()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep19();
        // Step 19 performs two light-map sub-steps in this order.
        CfgCollectorManager.Instance.InitLightMapDataStep19_1();
    }

    public void InitStep1_20()
    {
        CfgCollectorManager.Instance.InitLightMapDataStep20();
    }

    /// <summary>
    /// Sky preparation. Reload skips it and calls only InitStep2_1.
    /// </summary>
    public void InitStep2()
    {
        //Pre
        SkyBoxLogic.Instance.SkyPrepareInit();
    }

    public void InitStep2_1()
    {
        //Real
        SkyBoxLogic.Instance.SetSkyInit();
        // Starts the sky map at index 0; RealWorldSectionSpace later restores it to this
        // beginning.
        SkyBoxLogic.Instance.SetSkyMap_Begin(0);
    }

    /// <summary>
    /// Runs before InitStep3 in Reload and is forwarded to CommonSectionLogic.InitStep0.
    /// </summary>
    public void InitStep3_0()
    {
        CommonSectionLogic.Instance.InitStep0();
    }

    /// <summary>
    /// 初始化和 CommonSectionLogic 关联
    /// </summary>
    public void InitStep3(int level = 0)
    {
        // The level number goes to the common logic, and the finish point is computed right after
        // it.
        CommonSectionLogic.Instance.InitStep1(level);
        RoadCalManager.Instance.InitFinishPoint();

        // The same level number is used as the select ID for the appearance script, so
        // InitChangeShader's default of 1 does not apply here.
        InitChangeShader(level);
    }

    /// <summary>
    /// InitStep4 and InitStep4_1 to InitStep4_31 map one-to-one onto CommonSectionLogic.InitStep2
    /// and InitStep2_1 to InitStep2_31. InitStep5, InitStep6, InitStep7_0 and InitStep7 continue
    /// that numbering as InitStep3 to InitStep6.
    /// </summary>
    public void InitStep4()
    {
        CommonSectionLogic.Instance.InitStep2();
    }

    public void InitStep4_1()
    {
        CommonSectionLogic.Instance.InitStep2_1();
    }

    public void InitStep4_2()
    {
        CommonSectionLogic.Instance.InitStep2_2();
    }

    public void InitStep4_3()
    {
        CommonSectionLogic.Instance.InitStep2_3();
    }

    public void InitStep4_4()
    {
        CommonSectionLogic.Instance.InitStep2_4();
    }

    public void InitStep4_5()
    {
        CommonSectionLogic.Instance.InitStep2_5();
    }

    public void InitStep4_6()
    {
        CommonSectionLogic.Instance.InitStep2_6();
    }

    public void InitStep4_7()
    {
        CommonSectionLogic.Instance.InitStep2_7();
    }

    public void InitStep4_8()
    {
        CommonSectionLogic.Instance.InitStep2_8();
    }

    public void InitStep4_9()
    {
        CommonSectionLogic.Instance.InitStep2_9();
    }

    public void InitStep4_10()
    {
        CommonSectionLogic.Instance.InitStep2_10();
    }

    public void InitStep4_11()
    {
        CommonSectionLogic.Instance.InitStep2_11();
    }

    public void InitStep4_12()
    {
        CommonSectionLogic.Instance.InitStep2_12();
    }

    public void InitStep4_13()
    {
        CommonSectionLogic.Instance.InitStep2_13();
    }

    public void InitStep4_14()
    {
        CommonSectionLogic.Instance.InitStep2_14();
    }

    public void InitStep4_15()
    {
        CommonSectionLogic.Instance.InitStep2_15();
    }

    public void InitStep4_16()
    {
        CommonSectionLogic.Instance.InitStep2_16();
    }

    public void InitStep4_17()
    {
        CommonSectionLogic.Instance.InitStep2_17();
    }

    public void InitStep4_18()
    {
        CommonSectionLogic.Instance.InitStep2_18();
    }

    public void InitStep4_19()
    {
        CommonSectionLogic.Instance.InitStep2_19();
    }

    public void InitStep4_20()
    {
        CommonSectionLogic.Instance.InitStep2_20();
    }

    public void InitStep4_21()
    {
        CommonSectionLogic.Instance.InitStep2_21();
    }

    public void InitStep4_22()
    {
        CommonSectionLogic.Instance.InitStep2_22();
    }

    public void InitStep4_23()
    {
        CommonSectionLogic.Instance.InitStep2_23();
    }

    public void InitStep4_24()
    {
        CommonSectionLogic.Instance.InitStep2_24();
    }

    public void InitStep4_25()
    {
        CommonSectionLogic.Instance.InitStep2_25();
    }

    public void InitStep4_26()
    {
        CommonSectionLogic.Instance.InitStep2_26();
    }

    public void InitStep4_27()
    {
        CommonSectionLogic.Instance.InitStep2_27();
    }

    public void InitStep4_28()
    {
        CommonSectionLogic.Instance.InitStep2_28();
    }

    public void InitStep4_29()
    {
        CommonSectionLogic.Instance.InitStep2_29();
    }

    public void InitStep4_30()
    {
        CommonSectionLogic.Instance.InitStep2_30();
    }

    public void InitStep4_31()
    {
        CommonSectionLogic.Instance.InitStep2_31();
    }

    public void InitStep5()
    {
        CommonSectionLogic.Instance.InitStep3();
    }

    public void InitStep6()
    {
        CommonSectionLogic.Instance.InitStep4();
    }

    public void InitStep7_0()
    {
        CommonSectionLogic.Instance.InitStep5();
    }

    public void InitStep7()
    {
        CommonSectionLogic.Instance.InitStep6();

        // Only after the last common step is the state set to Common, which also records the style
        // in SectionData; until then mSectionState keeps its default value.
        SetSectionStateFunc(SectionState.Common);
    }

    //切换 Shader
    public void InitChangeShader(int selectID = 1)
    {
        // Created once and reused across later calls and reloads. Release does not null it, and
        // Init is re-run every time.
        if (sscript == null)
        {
            sscript = new ControlChangeScript();
        }

        sscript.Init(selectID);

        // Materials are gathered only when the script has none yet. Each MaterialData entry is
        // resolved through ObjectLoader and null results are dropped, so the list may be shorter
        // than the dictionary or empty.
        if (sscript.GetMaterial() == null)
        {
            List<Material> materialList = new List<Material>();
            Dictionary<int, MaterialData> pList = CfgCollectorManager.Instance.pMaterialDataEditor;

            foreach (KeyValuePair<int, MaterialData> current in pList)
            {
                Material mat2 = ObjectLoader.GetMaterialByMaterialHolder(current.Value.ScriptData);

                if (mat2 != null)
                {
                    materialList.Add(mat2);
                }
            }

            sscript.InitMaterial(materialList);
        }

        sscript.ResetData();
    }

    #endregion

    #region 初始化完毕后的系统逻辑 Logic Part

    void Update()
    {
        // sscript is used below, so InitChangeShader (reached through InitStep3 or StartGamePre)
        // must have run before ActionStart is set to true.
        if (!ActionStart) return;
        if (SEHCharacterManager.Instance.pPlayer == null) return;
        RolePosition = SEHCharacterManager.Instance.pPlayer.transform.position;
        RoleState = SEHCharacterManager.Instance.pPlayer.GetSkill();
        // CommonSectionLogic gets this per-frame update in every section state, including Space
        // and Award.
        CommonSectionLogic.Instance.SectionLogicUpdate(RolePosition, RoleState);
        sscript.ScriptLogic(RoleState);
    }

    public void Release()
    {
        // Stops Update first, then clears all three section logics whatever the current state.
        // mSectionState itself is left unchanged.
        ActionStart = false;
        CommonSectionLogic.Instance.ClearSectionLogic();
        SpaceSectionLogic.Instance.ClearSectionLogic();
        SubwaySectionLogic.Instance.ClearSectionLogic();

        if (sscript != null)
        {
            sscript.Release();
        }
    }

    public void ChangeRoadPropData(float minusZ)
    {
        // Same dispatch as the other forwarding methods: Award goes to SubwaySectionLogic, and any
        // other state value does nothing.
        switch (mSectionState)
        {
            case SectionState.Common:
                CommonSectionLogic.Instance.ChangeRPDistance(minusZ);
                break;
            case SectionState.Space:
                SpaceSectionLogic.Instance.ChangeRPDistance(minusZ);
                break;
            case SectionState.Award:
                SubwaySectionLogic.Instance.ChangeRPDistance(minusZ);
                break;
        }
    }

    public void ClearAroundProps(Vector3 pos, float x)
    {
        switch (mSectionState)
        {
            case SectionState.Common:
                CommonSectionLogic.Instance.ClearRoleRoundProps(pos, x);
                break;
            case SectionState.Space:
                SpaceSectionLogic.Instance.ClearRoleRoundProps(pos, x);
                break;
            case SectionState.Award:
                SubwaySectionLogic.Instance.ClearRoleRoundProps(pos, x);
                break;
        }
    }
    #endregion

    #region 关卡切换

    public void GetCoin()
    {
        // Adds one coin in the UI logic and plays the pickup effect; mPickCoin is not changed
        // here.
        SingletonNoMono<RCUILogic>.Instance.PickCoin(1);

        SEHCharacterManager.Instance.pPlayer.EatCoinEff();
    }

    public void ChangeSectionSpace(int baseData, int spaceID = 91)
    {
        // Only 91 and 92 are accepted; any other ID returns without changing state, the player or
        // the camera.
        if (spaceID == 91 || spaceID == 92)
        {
            if (spaceID == 91)
            {
                SpaceSectionFlag = true;
                // The state is switched before the section logic's Init, so from then on calls
                // that dispatch on mSectionState reach the new logic.
                SetSectionStateFunc(SectionState.Space);
                SpaceSectionLogic.Instance.Init(spaceID, baseData);
            }
            else if (spaceID == 92)
            {
                AwardSectionFlag = true;
                SetSectionStateFunc(SectionState.Award);
                SubwaySectionLogic.Instance.Init(spaceID, baseData);
            }

            // RolePosition is the value from the most recent Update, so it reflects where the
            // player was when the switch happened.
            CommonRolePosition = RolePosition;

            SEHCharacterManager.Instance.SetPlayInfoInSpace();
            SEHCharacterManager.Instance.pPlayer.ChangeModelPos(SpaceRolePosition, true);
            SkyBoxLogic.Instance.SetSkyHeight(TheGlobalVariable.SpaceHeight);
            SEHCameraManage.Instance.SetCameraHeight(TheGlobalVariable.SpaceHeight);
        }
    }

    /// <summary>
    /// 预先准备地图和道具
    /// </summary>
    public void Prepare_Section(int baseData)
    {
        // Builds the Award (Subway) section ahead of time without changing mSectionState.
        // Prepare_Role later switches the state to Award, so forwarded calls reach this prepared
        // logic only from then on.
        SubwaySectionLogic.Instance.Init(92, baseData);
    }

    /// <summary>
    /// 准备角色位置和动画
    /// </summary>
    public void Prepare_Role()
    {
        // Unlike ChangeSectionSpace, this leaves the sky height alone, clears RandomPropFlag and
        // hides tasks. Real_Role reverses these.
        AwardSectionFlag = true;
        SetSectionStateFunc(SectionState.Award);
        CommonRolePosition = RolePosition;

        SEHCharacterManager.Instance.SetPlayInfoInSpace();
        SEHCharacterManager.Instance.pPlayer.ChangeModelPos(SpaceRolePosition, false);
        SEHCameraManage.Instance.SetCameraHeight(TheGlobalVariable.SpaceHeight);

        RandomPropFlag = false;

        TaskCalManager.Instance.SetTaskHide();
    }

    public void RealWorldSectionSpace()
    {
        // Already in the common section: nothing to undo.
        if (mSectionState == SectionState.Common) return;

        switch (mSectionState)
        {
            case SectionState.Space:
                SetSectionStateFunc(SectionState.Common);
                SpaceSectionLogic.Instance.ClearSectionLogic();
                SpaceSectionFlag = false;
                break;
            case SectionState.Award:
                SetSectionStateFunc(SectionState.Common);
                SubwaySectionLogic.Instance.ClearSectionLogic();
                AwardSectionFlag = false;
                break;
        }

        // Common logic is reinitialized only after the special section's logic has been cleared.
        // The player then returns to the saved CommonRolePosition, and sky and camera drop back to
        // height 0.
        CommonSectionLogic.Instance.Init();
        SEHCharacterManager.Instance.SetPlayInfoOutSpace();
        SEHCharacterManager.Instance.pPlayer.ChangeModelPos(CommonRolePosition, true);
        SkyBoxLogic.Instance.SetSkyHeight(0);
        SkyBoxLogic.Instance.RestoreSkyMapToBegin();
        SEHCameraManage.Instance.SetCameraHeight(0);

        switch (mSectionState)
        {
            case SectionState.Space:
                SpaceSectionFlag = false;
                break;
            case SectionState.Award:
                AwardSectionFlag = false;
                break;
        }
    }

    /// <summary>
    /// Return path used after Prepare_Role. Only SubwaySectionLogic is cleared, fog is re-enabled,
    /// and the sky map is not restored here.
    /// </summary>
    public void Real_Role()
    {
        RenderSettings.fog = true;

        SetSectionStateFunc(SectionState.Common);
        SubwaySectionLogic.Instance.ClearSectionLogic();
        CommonSectionLogic.Instance.Init();

        SEHCharacterManager.Instance.SetPlayInfoOutSpace();
        // The player lands 15 units further along z than the saved position. For example, a saved
        // (0, 0, 120) becomes (0, 0, 135).
        SEHCharacterManager.Instance.pPlayer.ChangeModelPos(CommonRolePosition + new Vector3(0, 0, 15), false);
        SkyBoxLogic.Instance.SetSkyHeight(0);

        SEHCameraManage.Instance.SetCameraHeight(0);

        AwardSectionFlag = false;

        SEHCameraManage.Instance.ShowAwardSpaceSpeedLine(false);

        // Reverses SetTaskHide from Prepare_Role.
        TaskCalManager.Instance.SetTaskRestore();
    }

    #endregion

    #region 地图逻辑

    /// <summary>
    /// All state changes go through here, so SectionData's style, which selects the counter
    /// advanced by UpSectionPlayerData, stays in step with mSectionState.
    /// </summary>
    void SetSectionStateFunc(SectionState state)
    {
        mSectionState = state;
        SectionData.Instance.SetSectionStyle((int)mSectionState);
    }

    public void TriggerProp(Vector3 pos, string key)
    {
        switch (mSectionState)
        {
            case SectionState.Common:
                CommonSectionLogic.Instance.CreateProps(pos, key);
                break;
            case SectionState.Space:
                SpaceSectionLogic.Instance.CreateProps(pos, key);
                break;
            case SectionState.Award:
                SubwaySectionLogic.Instance.CreateProps(pos, key);
                break;
        }
    }

    /// <summary>
    /// 生成道具
    /// </summary>
    public void CreateLogic_ScenePoint()
    {
        switch (mSectionState)
        {
            case SectionState.Common:
                CommonSectionLogic.Instance.NextRoad();
                break;
            case SectionState.Space:
                SpaceSectionLogic.Instance.NextRoad();
                break;
            case SectionState.Award:
                SubwaySectionLogic.Instance.NextRoad();
                break;
        }
    }

    /// <summary>
    /// 回收道具
    /// </summary>
    public void PropRecycle(GameObject go)
    {
        switch (mSectionState)
        {
            case SectionState.Common:
                CommonSectionLogic.Instance.PropRecycle(go);
                break;
            case SectionState.Space:
                SpaceSectionLogic.Instance.PropRecycle(go);
                break;
            case SectionState.Award:
                SubwaySectionLogic.Instance.PropRecycle(go);
                break;
        }
    }

    public Transform AddProp(string name, string path, Vector3 pos)
    {
        // Returns null for any state value outside the three handled cases.
        switch (mSectionState)
        {
            case SectionState.Common:
                return CommonSectionLogic.Instance.AddProp(name, path, pos);
            case SectionState.Space:
                return SpaceSectionLogic.Instance.AddProp(name, path, pos);
            case SectionState.Award:
                return SubwaySectionLogic.Instance.AddProp(name, path, pos);
        }

        return null;
    }

    #endregion

    #region 可用外部方法 External Function

    public void SetSky(int style)
    {
        SkyBoxLogic.Instance.SetSky(style);
    }

    public void SetSkySpecail()
    {
        SkyBoxLogic.Instance.SetSkySpecail();
    }

    public void SetSkyRestore()
    {
        SkyBoxLogic.Instance.SetSkyRestore();
    }

    public void Effect(Vector3 v3, string name, string path)
    {
        // A null spawn result skips setup. A spawned object must carry an EffectBase component,
        // otherwise GetComponent returns null and the Init call throws.
        Transform go = GameSpawnManager.Instance.SpawnEffect(name, path);

        if (go != null)
        {
            go.position = v3;
            // Rotation and scale are reset so a reused spawned object does not keep values from an
            // earlier use.
            go.eulerAngles = Vector3.zero;
            go.localScale = Vector3.one;
            go.GetComponent<EffectBase>().Init();
        }
    }

    public void EffectUI(string uiPanel, string name)
    {
        // Only "GamePanel" is recognised; any other panel name does nothing.
        switch (uiPanel)
        {
            case "GamePanel":
                RCGamePanel page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGamePanel>();
                if (page && page.pIsShow)
                {
                }
                break;
        }
    }

    #endregion

    #region 参数设置

    public void Reload()
    {
        // After Release, only a subset of the start-up steps is repeated: the last light-map step,
        // the sky apply without its preparation, InitStep3_0, InitStep4, InitStep5, InitStep7_0
        // and InitStep7. ActionStart stays false, so StartGamePre must follow for Update to
        // resume.
        Release();

        InitStep1();
        InitStep1_20();

        InitStep2_1();

        InitStep3_0();

        InitStep4();

        InitStep5();

        InitStep7_0();
        InitStep7();
    }

    public void RandomPropFunc(int typeData)
    {
        int cur = RandomPropGroup;
        // Sets bit typeData in the mask. For example, with RandomPropMax 3, typeData 0, 2 and then
        // 1 give masks 1, 5 and 7; at 7 the flag is raised and the mask returns to 0.
        RandomPropGroup = cur | (1 << typeData);

        if (RandomPropMax == 3)
        {
            if (RandomPropGroup == 7)
            {
                RandomPropFlag = true;
                RandomPropGroup = 0;
            }
        }
        else
        {
            // Here the flag is raised only when bit 0 is the sole bit set, for example after a
            // single call with typeData 0.
            if (RandomPropGroup == 1)
            {
                RandomPropFlag = true;
                RandomPropGroup = 0;
            }
        }
    }

    #endregion

    public void FinishLevel()
    {
        // When the selected level is 0, the level ends without PassGame being called on the
        // player.
        if (RCPlayerData.Instance.pCurSelectLevel == 0)
        {
            return;
        }

        SEHCharacterManager.Instance.pPlayer.PassGame();
    }

    public void StartGame()
    {
        // Road generation is advanced twice, so two road steps exist before play begins.
        CreateLogic_ScenePoint();
        CreateLogic_ScenePoint();
    }

    public void StartGamePre(int level)
    {
        // Order matters: InitStep3 sets up the level, finish point and appearance script before
        // the roads are generated, and Update is enabled last because it uses that script.
        InitStep3(level);
        StartGame();
        SetActionStart(true);
    }
}
