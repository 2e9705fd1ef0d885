/*
 * Drives the player character of a lane-based runner: it turns input calls into a per-step
 * velocity and moves the body between fixed lane x positions, three or seven per table. OnCreate
 * wires the child hierarchy and helper components, and OnShow picks the lane table and clears all
 * state. Each fixed step runs SubFixed in a set order (speed, ground ray, lane switch, jump,
 * blow-fly, road points) and then moves the CharacterController by mCurVelocity rotated into world
 * space. Input methods such as CallLMove, CallJump and CallRoll only set flags and targets for
 * that step to consume, and the public Notify methods clear those flags through ClearInfoData when
 * animations finish. On road-point segments the controller is switched off and the body follows
 * waypoint lists with Rigidbody.MovePosition. Damage goes through Die, which spends shields or HP
 * before it starts a death type and a delayed reborn panel; Revive then returns to Run through a
 * short coroutine.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The four update overrides are sealed, so subclasses extend behaviour only through the virtual
/// hooks RewriteOnFixedUpdate, RewriteOnUpdate, OnUserCtl and RewriteAddRebornList.
/// </summary>
public class SEHRunner : SEHBase
{
    /// <summary>
    /// 角色静态数据Id
    /// </summary>
    [RewrieteInspector.Rename("角色Id")]
    public int pId;

    #region 物理组件
    /// <summary>
    /// Its shape is shrunk by RollBehavior and restored from the cached defaults in ResetDown, and
    /// it is disabled while the body follows road points.
    /// </summary>
    private CharacterController mController;
    /// <summary>
    /// Moves the body only on road-point segments, through MovePosition in RoadPointLogic.
    /// </summary>
    private Rigidbody mRigidBody;
    #endregion

    #region 组件控制器
    /// <summary>
    /// Helper components created or fetched in OnCreate; most callers null-check them before use.
    /// </summary>
    private SEHCharacterAni mSEHAni;
    private SEHCharacterCol mSEHCol;
    private SEHCharacterEft mSEHEft;
    private SEHCharacterSki mSEHSki;
    private SEHCharacterPhy mSEHPhy;
    private SEHCharacterAtk mSEHAtk;
    #endregion

    #region 静态数据
    /// <summary>
    /// Can stay null when the config map is empty, and LockStatue then reports locked so no
    /// movement logic touches it.
    /// </summary>
    private SEHCharacterData mCharacterData;
    protected RCPlayerData pd;
    #endregion

    #region 常用方法
    /// <summary>
    /// Public read access to helper components and movement state; the protected getters below let
    /// subclasses read lane and jump flags without being able to change them.
    /// </summary>
    public SEHCharacterEft pSEHEft { get { return mSEHEft; } }
    public SEHCharacterSki pSEHSki { get { return mSEHSki; } }
    public SEHCharacterAtk pSEHAtk { get { return mSEHAtk; } }
    public SEHCharacterData pCharacterData { get { return mCharacterData; } }
    public Transform pModelObj { get { return mTransModel; } }
    public Vector3 pCurVelocity { get { return mCurVelocity; } }
    /// <summary>
    /// The active lane table, indexed by pCurRoadPosId; each entry is a world x coordinate.
    /// </summary>
    public float[] pCurRoadPos { get { return m_fCurRoadPos; } }
    public int pCurRoadPosId { get { return m_iCurRoadPosID; } }
    /// <summary>
    /// Holds 0 for the first lane table and 1 for either of the other two, as set by GetRoadInfo
    /// and ChangeRoadPos.
    /// </summary>
    public int pSelectRoadPos { get { return m_iSelectRoadPos; } }
    public bool pIsGround { get { return mIsGround; } }
    protected bool pIsLeft { get { return mIsLeft; } }
    protected bool pIsRight { get { return mIsRight; } }
    protected EJumpType pEJumpType { get { return mEJumpType; } }
    protected bool pIsDown { get { return mIsDown; } }
    public float pGroundHeight
    {
        get { return m_fGroundHeight; }
        set { m_fGroundHeight = value; }
    }
    public GameObject pObjShadow
    {
        get { return mObjShadow; }
        set { mObjShadow = value; }
    }
    protected bool pIsShootAni
    {
        get { return mIsShootAni; }
    }
    public int pRPIndex
    {
        get { return mRPIndex; }
    }
    public List<Vector3> pListRP1
    {
        get { return mListRP1; }
    }
    public float pChangeDistanceOffset
    {
        get { return mChangeDistanceOffset; }
        set { mChangeDistanceOffset = value; }
    }
    /// <summary>
    /// Local offset one unit above the origin, used as the start of the surface-normal ray in
    /// RoadPointSurfaceNormal.
    /// </summary>
    private Vector3 mPosCenter = new Vector3(0, 1.0f, 0);

    /// <summary>
    /// Starts empty, so any lane lookup before OnShow has run GetRoadInfo has no entry to index.
    /// </summary>
    private float[] m_fCurRoadPos = new float[0];
    private float[] m_fSaveRoadPos = new float[0];
    private Transform mTransModel;
    private Transform mCamarePoint;
    private Transform mTransMixed;
    private Transform mTransEft;

    /// <summary>
    /// 控制器的默认值
    /// </summary>
    private Vector3 mControlCenter;
    /// <summary>
    /// Default controller height and radius cached in OnCreate together with the center; ResetDown
    /// writes them back after a roll.
    /// </summary>
    private float mControlHeight;
    private float mControlRadius;

    /// <summary>
    /// Shared scale for jump velocities. With a table jump-up speed of 20, the first jump starts at
    /// 20 × 0.9 × 0.0245 × 2 × 0.51 ≈ 0.45 per step, and a second jump at 20 × 0.8 × 0.0245 =
    /// 0.392.
    /// </summary>
    private float mJumpSpeedOffset = 0.0245f;
    /// <summary>
    /// Current high-level action; SetStatue ignores a request for the value already stored here.
    /// </summary>
    private ESEHAction mESEHAction;

    /// <summary>
    /// 玩家死亡异化类型
    /// </summary>
    private EDieEventType mEDieEventType;
    #endregion

    #region 移动数据
    /// <summary>
    /// 移动方向
    /// </summary>
    private Vector3 mMoveDir;
    /// <summary>
    /// 方向的四元数
    /// </summary>
    private Quaternion mCurQuat;
    //当前的移动数值
    private Vector3 mCurVelocity;
    /// <summary>
    /// 当前点的位置ID
    /// </summary>
    protected int m_iCurRoadPosID;
    /// <summary>
    /// 当前玩家处于道路的位置
    /// </summary>
    private int m_iSelectRoadPos = 0;
    #endregion

    #region 状态数据
    /// <summary>
    /// 是否在地面
    /// </summary>
    private bool mIsGround;
    /// <summary>
    /// 左切换标识
    /// </summary>
    private bool mIsLeft;
    /// <summary>
    /// Set only when the left lane-change animation actually plays, and cleared by NotifyLRAniDone
    /// or a reset; mIsLeft itself tracks the movement.
    /// </summary>
    private bool mIsLeftAni;
    /// <summary>
    /// 右切换标识
    /// </summary>
    private bool mIsRight;
    /// <summary>
    /// Right-hand counterpart of mIsLeftAni.
    /// </summary>
    private bool mIsRightAni;
    /// <summary>
    /// 跳跃类型
    /// </summary>
    private EJumpType mEJumpType;
    /// <summary>
    /// 二段跳跃次数
    /// </summary>
    private int m_iJumpCount;
    /// <summary>
    /// 跳跃路点类型
    /// </summary>
    private EJumpRoadType mEJumpRoadType;
    /// <summary>
    /// 二段跳的记录
    /// </summary>
    private int mJumpRecord;
    /// <summary>
    /// 下落的播放标识
    /// </summary>
    private bool mIsDropAni = false;
    /// <summary>
    /// 吹飞状态类型
    /// </summary>
    private EBlowFlyStatue mEBlowFlyStatue;
    /// <summary>
    /// 吹飞时间记录
    /// </summary>
    private float m_fCurBlowFlyTime = 0;
    /// <summary>
    /// 滚动的播放标识
    /// </summary>
    private bool mIsDown;
    /// <summary>
    /// mIsDownAni marks a roll started on the ground and mIsRollAni one started in the air; each
    /// has its own Notify method, but both clear the whole down state.
    /// </summary>
    private bool mIsDownAni;
    private bool mIsRollAni;
    /// <summary>
    /// 绊住的播放标识
    /// </summary>
    private bool mIsFaint;
    #endregion

    #region BOSS状态
    /// <summary>
    /// While true, SpeedValueLogic replaces the normal forward speed with the fixed boss-fight
    /// speed.
    /// </summary>
    private bool m_bIsBossWar = false;
    /// <summary>
    /// Boss instance created by CallBossWar and destroyed in OnDisable.
    /// </summary>
    private GameObject m_bossObj;
    /// <summary>
    /// Deferred callback stored by DealyRebornPanel when the player dies after the boss is already
    /// dead; FinishBossWar invokes it once and clears it.
    /// </summary>
    private Action<bool> mActBothDie = null;
    /// <summary>
    /// BlowFlyLogic steps the states in order Jump, Fly, Down, and landing in Down resets to None.
    /// </summary>
    public enum EBlowFlyStatue
    {
        None,
        Jump,
        Fly,
        Down
    }

    /// <summary>
    /// Chooses which reset ClearInfoData runs; All runs every reset plus the helper-component
    /// reset.
    /// </summary>
    protected enum EClearInfoData
    {
        All,
        A0_Layer,
        A1_Left,
        A2_Right,
        A3_Jump,
        A4_Drop,
        A5_BlowFly,
        A6_Down,
        A7_Faint,
        A8_Shoot,
        A9_Bouns,
        B1_HeadBack,
    }
    /// <summary>
    /// Selects the death animation, sound and reborn delay in SetDieStatue; Water and Magma also
    /// make Revive respawn at a stored reborn point.
    /// </summary>
    public enum EDieEventType
    {
        None,
        Normal,
        Fly,
        Water,
        Magma,
    }

    /// <summary>
    /// Fixed when a jump starts: Normal drives mCurVelocity.y, and RoadPointJump lerps the local
    /// height of mTransMixed because the controller is off on road points.
    /// </summary>
    private enum EJumpRoadType
    {
        Normal,
        RoadPointJump,
    }

    /// <summary>
    /// JumpUp is the rising phase and JumpDown the falling phase; None means grounded and resets
    /// the jump count.
    /// </summary>
    protected enum EJumpType
    {
        None,
        JumpUp,
        JumpDown,
    }

    /// <summary>
    /// Phases of the model lift during a lane change: Start raises the model, Middle brings it
    /// back, and End collapses straight to None.
    /// </summary>
    private enum EModelPos
    {
        None,
        Start,
        Middle,
        End,
    }

    /// <summary>
    /// Same phase scheme for the rocket tilt; End is never seen outside SetModelRota because it
    /// turns straight into None.
    /// </summary>
    private enum EModelRota
    {
        None,
        Start,
        Middle,
        End,
    }

    /// <summary>
    /// None means normal controller movement; SType and CType follow waypoint lists, and only CType
    /// parents the camera to the player.
    /// </summary>
    private enum ERoadPointType
    {
        None,
        SType,
        CType,
    }

    private enum ERunType
    {
        Normal,
        Dive,
    }
    #endregion

    #region 左右移动数值
    /// <summary>
    /// Target tilt and its phase, used only while a rocket is active.
    /// </summary>
    private EModelRota mEModelRota;
    private Quaternion mModelRota;

    /// <summary>
    /// Target local lift for the model and its phase, driven in SwitchRoadLogic.
    /// </summary>
    private EModelPos mEModelPos;
    private Vector3 mModelPos;

    /// <summary>
    /// Tracked x of a lane change in progress; it moves by mSideSpeed each step until within 0.3 of
    /// the target lane and is then set exactly to the lane x.
    /// </summary>
    private float m_fLRValue;
    private float mModelPosTimeStartVal;
    private float mModelPosTimeMidVal;
    /// <summary>
    /// Side speed for this step, worked out at the top of SwitchRoadLogic.
    /// </summary>
    private float mSideSpeed;
    private float mRoadPosX;
    private Vector3 mCurRoadPosX;
    #endregion

    /// <summary>
    /// 吹飞的移动数值上升的数值
    /// </summary>
    private float m_fBlowFlyUpValue = 30;
    /// <summary>
    /// 吹飞的移动线性下降的数值
    /// </summary>
    private float m_fBlowFlyDownValue = 1;

    /// <summary>
    /// 3个点的道道地点
    /// </summary>
    private float[] m_fThreeRoadPos = { -4.4f, 0, 4.4f };
    /// <summary>
    /// 3个新点的道道地点
    /// </summary>
    private float[] m_fThreeRoadPos2 = { -3.3f, 0, 3.3f };
    /// <summary>
    /// 7个点的道道地点
    /// </summary>
    private float[] m_fThreeRoadPos3 = { -9.9f, -6.6f, -3.3f, 0, 3.3f, 6.6f, 9.9f };

    /// <summary>
    /// 在BOSS战中移动的速度
    /// </summary>
    private float m_fInBossMoveSpeed = 25;

    /// <summary>
    /// 离地面的高度
    /// </summary>
    private float mPreHeight = 0;
    /// <summary>
    /// Y of the last downward ray hit, used by ActiveForceGround and overwritten by Revive;
    /// mPreHeight holds the same hit plus 0.2 for CheckRoleCavedIn.
    /// </summary>
    private float m_fGroundHeight = 0;

    /// <summary>
    /// 加速的ID
    /// </summary>
    private int m_iAddSpeedID = 0;
    /// <summary>
    /// Seconds accumulated in endless mode; every 30 seconds it resets and m_iAddSpeedID moves up
    /// one speed tier.
    /// </summary>
    private float mAddSpeedTimer = 0;

    /// <summary>
    /// 是否是无尽模式
    /// </summary>
    private bool mIsEndlessMode = false;
    /// <summary>
    /// 关卡ID，无尽模式为0
    /// </summary>
    private int mLevelIndex;

    /// <summary>
    /// 阴影物体
    /// </summary>
    private GameObject mObjShadow;

    /// <summary>
    /// Recomputed each limited update by FootLightLogic; ActiveRunEft can only switch run effects
    /// on while it is true.
    /// </summary>
    private bool mIsFootLight;
    private bool mIsShootAni;
    private bool mIsBounsAni;
    private bool mIsHeadBackAni;
    /// <summary>
    /// Seconds spent with Run playing; at one second the HeadBack animation plays, and the timer
    /// stays put until ResetHeadBack sets it back to 0.
    /// </summary>
    private float mHeadBackTimer;

    #region 各种速度设定
    /// <summary>
    /// Multipliers on the table jump speeds: a start factor for the first jump, and gravity factors
    /// for the rising and falling phases.
    /// </summary>
    private float mJumpSpeedStart = 0.51f;
    private float mJumpSpeedUp = 1f;
    private float mJumpSpeedDown = 0.6f;

    /// <summary>
    /// Height the model is lifted to during a ground lane change; on road points a fixed 0.8 is
    /// used instead.
    /// </summary>
    private float mLRHeight = 1.43f;
    /// <summary>
    /// Side speed is multiplied by this factor while jumping or on a rocket, so lane changes in the
    /// air take less than half as many steps.
    /// </summary>
    private float mJumpLRSideSpeed = 2.1f;
    #endregion

    #region 路点类型
    /// <summary>
    /// Current road-point mode; SetRoadPointType resets the fields below whenever it changes.
    /// </summary>
    private ERoadPointType mERoadPointType;

    /// <summary>
    /// Index of the waypoint being steered toward in mListCurRP.
    /// </summary>
    private int mRPIndex = 0;
    private float mRPCurTimer;
    private float mRPDis;
    /// <summary>
    /// Yaw in degrees applied to the body when the road-point segment ends.
    /// </summary>
    private float mRPEndAngle;
    /// <summary>
    /// Which parallel path is selected, kept in the range -1 to 1 by RoadPointLRMove.
    /// </summary>
    private int mRPSelectId;
    /// <summary>
    /// Last lane direction pressed on road points (1 left, 2 right); EndRoadPoint turns it into
    /// mIsLeft or mIsRight.
    /// </summary>
    private int mRPLRType;

    /// <summary>
    /// Respawn points for Water and Magma deaths; AddRebornList replaces the contents and Revive
    /// searches them by z.
    /// </summary>
    private List<Vector3> mRebornWaterPos = new List<Vector3>();

    /// <summary>
    /// mListCurRP is the path being followed; mListRP0, mListRP1 and mListRP2 hold the points of
    /// every path marked -1, 0 and 1 in SetRoadPoint.
    /// </summary>
    private Vector3 mCurRoadPoint;
    private List<Vector3> mListCurRP = new List<Vector3>();
    private List<Vector3> mListRP0 = new List<Vector3>();
    private List<Vector3> mListRP1 = new List<Vector3>();
    private List<Vector3> mListRP2 = new List<Vector3>();

    /// <summary>
    /// Local peak offset for mTransMixed in a road-point jump; RoadPointJump snaps to it once y
    /// reaches 4.8.
    /// </summary>
    private Vector3 mRoadPointJumpHeight = new Vector3(0, 5, 0);
    /// <summary>
    /// Lerp rate for road-point jumps, doubled while rolling.
    /// </summary>
    private float mRoadPointJumpSpeed = 8.0f;
    #endregion

    #region 跑步类型
    /// <summary>
    /// 跑步类型
    /// </summary>
    private ERunType mERunType;
    #endregion

    /// <summary>
    /// 人物距离的修正数值
    /// </summary>
    private float mChangeDistanceOffset = 0;

    #region 上下左右移动逻辑
    /// <summary>
    /// Queued lane change (1 left, 2 right) pressed while a change in the same direction was
    /// running; NeedMoveLRMove replays it when the current one ends.
    /// </summary>
    private int m_iNeedMoveLRType;
    #endregion

    /// <summary>
    /// Expects child 0 of the root to be the mixed transform, whose child 0 is the model, with
    /// optional children named CamarePoint and Effects. All effect children start inactive;
    /// DealyActivePetEft later turns one on by name.
    /// </summary>
    protected override void OnCreate()
    {
        mTransMixed = mTrans.GetChild(0);
        mTransModel = mTransMixed.GetChild(0);
        mCamarePoint = mTransMixed.FindChild("CamarePoint");
        mTransEft = mTransMixed.FindChild("Effects");

        if (mTransEft != null)
        {
            for (int i = 0, max = mTransEft.childCount; i < max; i++)
            {
                mTransEft.GetChild(i).gameObject.SetActive(false);
            }
        }

        mController = mTrans.GetComponent<CharacterController>();
        // Cache the controller shape before any roll changes it, so ResetDown can restore it.
        mControlCenter  = mController.center;
        mControlHeight = mController.height;
        mControlRadius = mController.radius;

        mRigidBody = mTrans.GetComponent<Rigidbody>();

        // A missing id falls back to the first key the map enumerates and logs an error; with an
        // empty map mCharacterData stays null and LockStatue keeps the runner locked.
        if (!ConfigDataT<SEHCharacterData>.dataMap.TryGetValue(pId, out mCharacterData))
        {
            List<int> keyList = new List<int>(ConfigDataT<SEHCharacterData>.dataMap.Keys);
            if (keyList.Count > 0)
            {
                mCharacterData = ConfigDataT<SEHCharacterData>.dataMap[keyList[0]];
                Debug.LogError("Use Default Data Cause SEHCharacterData isn't contain Id=" + pId);
            }
            else
            {
                Debug.LogError("SEHCharacterData isn't contain data");
            }
        }

        // Animation, collider and effect components are created before skills, because
        // SEHCharacterSki.Init receives them, and skills before attack, which receives the skill
        // component.
        mSEHAni = SEHComponent.AddGetComponent<SEHCharacterAni>(mTrans);
        mSEHCol = SEHComponent.AddGetComponent<SEHCharacterCol>(mTrans);
        mSEHEft = SEHComponent.AddGetComponent<SEHCharacterEft>(mTrans);
        mSEHSki = SEHComponent.AddGetComponent<SEHCharacterSki>(mTrans);
        mSEHSki.Init(this, mSEHEft, pId, mSEHCol, mSEHAni, mTransModel);
        mSEHPhy = SEHComponent.AddGetComponent<SEHCharacterPhy>(mTrans);
        mSEHPhy.Init(pId);
        mSEHAtk = SEHComponent.AddGetComponent<SEHCharacterAtk>(mTrans);
        mSEHAtk.Init(this, mSEHSki, mSEHEft, mCharacterData);
    }

    /// <summary>
    /// Picks the lane table for this level: type 0 uses three lanes at ±4.4, type 1 three lanes at
    /// ±3.3, and type 2 seven lanes spaced 3.3 apart. Endless mode always uses the first table and
    /// leaves m_iSelectRoadPos unchanged.
    /// </summary>
    private void GetRoadInfo()
    {
        if (!mIsEndlessMode)
        {
            string mData = "0";
            if (!string.IsNullOrEmpty(mData))
            {
                int type = int.Parse(mData);
                if (type == 0)
                {
                    m_fSaveRoadPos = m_fThreeRoadPos;
                    m_iSelectRoadPos = 0;
                }
                else if (type == 1)
                {
                    m_fSaveRoadPos = m_fThreeRoadPos2;
                    m_iSelectRoadPos = 1;
                }
                else if (type == 2)
                {
                    m_fSaveRoadPos = m_fThreeRoadPos3;
                    m_iSelectRoadPos = 1;
                }
            }
            else
            {
                m_fSaveRoadPos = m_fThreeRoadPos;
                m_iSelectRoadPos = 0;
            }
        }
        else
        {
            m_fSaveRoadPos = m_fThreeRoadPos;
        }

        // ResetRoadPosID with its default 0 selects the first lane within ±1 of x 0, which is
        // index 1 in a three-lane table and 3 in the seven-lane table; m_fLRValue 0 matches that
        // centre lane.
        m_fCurRoadPos = m_fSaveRoadPos;
        ResetRoadPosID();
        m_fLRValue = 0;
    }

    /// <summary>
    /// Endless mode and the level index both come from the player data before GetRoadInfo, which
    /// depends on the endless flag; the full clear runs with isReborn false, so the death type is
    /// also set to None.
    /// </summary>
    protected override void OnShow()
    {
        pd = RCPlayerData.Instance;
        mIsEndlessMode = pd.IsEndLessMode(out mLevelIndex);

        GetRoadInfo();

        ClearInfoData(EClearInfoData.All);
    }

    /// <summary>
    /// Only the state change itself is guarded; the stored action is written after the branch, so
    /// during the Reborn branch IsPlayerDie still reports true.
    /// </summary>
    public void SetStatue(ESEHAction type)
    {
        if (mESEHAction == type)
        {
            return;
        }

        if (type == ESEHAction.None)
        {
            PlayIdleAni();
        }
        else if (type == ESEHAction.Run)
        {
            PlayRunAni();
        }
        else if (type == ESEHAction.Die)
        {
            // Die only raises the role event here; SetDieStatue plays the animation and schedules
            // the reborn panel.
            SingletonNoMono<SEHComponent>.Instance.NotifyRoleEvent(SEHComponent.ERoleEvent.Die);
        }
        else if (type == ESEHAction.Reborn)
        {
            SingletonNoMono<SEHComponent>.Instance.NotifyRoleEvent(SEHComponent.ERoleEvent.Reborn);

            if (mSEHSki != null) { mSEHSki.ActiveStop(false); }
            if (mObjShadow != null) { mObjShadow.SetActive(true); }
            if (mSEHCol != null) { mSEHCol.ActiveAllTrigger(true); }
            // Reborn undoes the visual changes a death made: model local pose, shadow, triggers
            // and camera shake.
            mTransModel.localPosition = Vector3.zero;
            mTransModel.localEulerAngles = Vector3.zero;
            if (SEHCameraManage.Instance != null)
            {
                SEHCameraManage.Instance.ResetCameraPos();
                SEHCameraManage.Instance.ResetShake();
            }
            // isReborn true keeps mIsLeft and mIsRight, clears any buffered jump, and does not
            // touch the stored death type, which Revive still needs to choose a respawn point.
            ClearInfoData(EClearInfoData.All, true);

            Resume();
        }
        else if (type == ESEHAction.Victory)
        {
            // Victory snaps x to the centre of the current lane and clears the model offset, so
            // the victory run starts from a clean lane position.
            MonoSingleton<SEHEnviromentLogic>.Instance.SetEnviroment(-1);

            Vector3 mPos = mTrans.position;
            mPos.x = m_fCurRoadPos[m_iCurRoadPosID];
            mTrans.position = mPos;

            mTransModel.localPosition = Vector3.zero;
            mTransModel.localEulerAngles = Vector3.zero;

            PlayRunAni();
        }

        mESEHAction = type;
    }

    /// <summary>
    /// 锁状态
    /// </summary>
    public bool LockStatue()
    {
        // Locked for None, Die, Victory or missing character data; Run and Reborn leave the runner
        // unlocked, so movement resumes during the short Reborn window before DealyResumeStatue.
        bool mLockFlag = false;
        if (
            mESEHAction == ESEHAction.None||
            mESEHAction == ESEHAction.Die||
            mCharacterData == null ||
            mESEHAction == ESEHAction.Victory)
        {
            mLockFlag = true;
        }

        return mLockFlag;
    }

    /// <summary>
    /// 设置是否在地面
    /// </summary>
    /// <param name="value"></param>
    public void SetGround(bool value)
    {
        // Forced off while rising in a jump or in the first two blow-fly phases; otherwise the
        // ground ray, still hitting at take-off, would zero the upward velocity on the first step.
        if (IsOffGround())
        {
            value = false;
        }
        mIsGround = value;
        if (mIsGround)
        {
            // Landing zeroes only vertical velocity; side and forward speed are set each step by
            // their own logic.
            mCurVelocity.y = 0;
        }
    }

    /// <summary>
    /// True while rising in a jump or in the Jump or Fly blow-fly phase; SetGround and nothing else
    /// reads it.
    /// </summary>
    private bool IsOffGround()
    {
        bool mFlag = false;
        if (mEJumpType == EJumpType.JumpUp||
            mEBlowFlyStatue == EBlowFlyStatue.Jump||
            mEBlowFlyStatue == EBlowFlyStatue.Fly)
        {
            mFlag = true;
        }
        return mFlag;
    }


    /// <summary>
    /// 设置跳跃的状态
    /// </summary>
    /// <param name="type"></param>
    private void SetJumpStatue(EJumpType type)
    {
        // Switching to None resets the jump count, so a landed character starts the next jump as a
        // first jump.
        mEJumpType = type;

        if (mEJumpType == EJumpType.None)
        {
            m_iJumpCount = 0;
        }
        else if (mEJumpType == EJumpType.JumpUp)
        {
            mEJumpRoadType = EJumpRoadType.Normal;
            // Jumps that start on road points are tracked as RoadPointJump until they land, even
            // if the segment ends mid-air.
            if (mERoadPointType != ERoadPointType.None)
            {
                mEJumpRoadType = EJumpRoadType.RoadPointJump;
            }

            mSEHAni.PlayAni(ESEHAniType.Jump, 1f);
            // A count of 1 means this is the second jump: lower velocity and the double-jump
            // camera. Any other count takes the first-jump formula. On road points the velocity is
            // left alone because RoadPointJump animates height instead.
            if (m_iJumpCount == 1)
            {
                if (mERoadPointType == ERoadPointType.None)
                {
                    mCurVelocity.y = GetJumpUpSpeed() * 0.8f * mJumpSpeedOffset;
                }

                if (SEHCameraManage.Instance != null)
                {
                    SEHCameraManage.Instance.StartDoubleJumpCamera();
                }
            }
            else
            {
                if (mERoadPointType == ERoadPointType.None)
                {
                    mCurVelocity.y = GetJumpUpSpeed() * 0.9f * mJumpSpeedOffset * 2f * mJumpSpeedStart;
                }

                if (mSEHEft != null)
                {
                    mSEHEft.ActiveJumpEft(true);
                }
            }

            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("jump", false, true, AudioType.Sound);
            }
            // Incremented after the velocity is chosen, so the first jump sees 0 and a double jump
            // sees 1.
            m_iJumpCount++;
        }
        else if (mEJumpType == EJumpType.JumpDown)
        {
            if (mSEHEft != null)
            {
                mSEHEft.ActiveJumpEft(false);
            }
        }
    }

    /// <summary>
    /// 设置死亡类型
    /// </summary>
    /// <param name="type"></param>
    private void SetDieStatue(EDieEventType type)
    {
        // None only stores the type. Normal waits 2 seconds before the reborn panel and Fly waits
        // 3; Water also queues a UI effect after 1.5 seconds, and both Water and Magma hide the
        // shadow.
        mEDieEventType = type;

        const float recordTime = 2.0f;
        if (mEDieEventType == EDieEventType.Normal)
        {
            // SetStatue(Die) goes first so the role-death event is sent before the death animation
            // starts.
            SetStatue(ESEHAction.Die);
            mSEHAni.PlayAni(ESEHAniType.Die1, 1f);
            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("crash", false, true, AudioType.Sound);
            }
            SEHCameraManage.Instance.StartCameraMove(true, new Vector3(0, -1.9f, 1.6f), true, new Vector3(22, 0, 0), 1.5f);
            DisplayRebornPanel(recordTime);
        }
        else if (mEDieEventType == EDieEventType.Fly)
        {
            SetStatue(ESEHAction.Die);
            mSEHAni.PlayAni(ESEHAniType.Die2, 1f);
            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("crash", false, true, AudioType.Sound);
            }
            DisplayRebornPanel(recordTime + 1.0f);
        }
        else if (mEDieEventType == EDieEventType.Water ||
                mEDieEventType == EDieEventType.Magma)
        {
            if (mEDieEventType == EDieEventType.Water)
            {
                GamePanelDropWaterEft();
            }

            if (mObjShadow != null) { mObjShadow.SetActive(false); }
            SetStatue(ESEHAction.Die);
            mSEHAni.PlayAni(ESEHAniType.Die3, 1f);
            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("intowater", false, true, AudioType.Sound);
            }
            DisplayRebornPanel(recordTime);
        }
    }

    /// <summary>
    /// The next three queries return false without the skill component, so rocket and speed-up
    /// branches are skipped.
    /// </summary>
    public bool IsRocket()
    {
        if (mSEHSki != null)
        {
            return mSEHSki.pERocketStatue != SEHCharacterSki.ERocketStatue.None;
        }
        return false;
    }

    private bool IsSpeedUp()
    {
        if (mSEHSki != null)
        {
            return mSEHSki.pIsSpeedUp;
        }
        return false;
    }

    private bool IsDownSpeedUp()
    {
        if (mSEHSki != null)
        {
            return mSEHSki.pIsDownSpeedUp;
        }
        return false;
    }

    /// <summary>
    /// 设置吹飞的状态
    /// </summary>
    /// <param name="type"></param>
    private void SetBlowFlyStatue(EBlowFlyStatue type)
    {
        // Jump sets an upward velocity of 30 × 0.02 = 0.6 and turns on camera height follow; Fly
        // restores the camera height; Down and None only store the state.
        mEBlowFlyStatue = type;

        if (mEBlowFlyStatue == EBlowFlyStatue.Jump)
        {
            m_fCurBlowFlyTime = 0;
            mCurVelocity.y = m_fBlowFlyUpValue * 0.02f;
            if (SEHCameraManage.Instance != null)
            {
                SEHCameraManage.Instance.pSmoothFollow.pIsFollowTargetHight = true;
                SEHCameraManage.Instance.pSmoothFollow.ChangeHeight(4.5f);
            }
            mSEHAni.PlayAni(ESEHAniType.JumpStart, 1f);
        }
        else if (mEBlowFlyStatue == EBlowFlyStatue.Fly)
        {
            if (SEHCameraManage.Instance != null)
            {
                SEHCameraManage.Instance.pSmoothFollow.ResetChangeHeight();
            }
        }
    }

    /// <summary>
    /// Start and Middle read their lerp rates from the speed tier at the moment they begin; End
    /// turns into None straight away, so the lift phase ends after Middle.
    /// </summary>
    private void SetModelPos(EModelPos type)
    {
        mEModelPos = type;

        if (mEModelPos == EModelPos.Start)
        {
            mModelPosTimeStartVal = GetModelPosTimeStartVal();
        }
        else if (mEModelPos == EModelPos.Middle)
        {
            mModelPosTimeMidVal = GetModelPosTimeMidVal();
        }
        else if (mEModelPos == EModelPos.End)
        {
            SetModelPos(EModelPos.None);
        }
    }

    private void SetModelRota(EModelRota type)
    {
        mEModelRota = type;

        if (mEModelRota == EModelRota.End)
        {
            SetModelRota(EModelRota.None);
        }
    }

    /// <summary>
    /// Every mode change restarts the waypoint index, timer and pending lane direction. The
    /// controller is enabled only in None, where OnFixedUpdate moves it; leaving road points
    /// applies the exit yaw.
    /// </summary>
    private void SetRoadPointType(ERoadPointType type)
    {
        mERoadPointType = type;
        mRPIndex = 0;
        mRPCurTimer = 0;
        mRPLRType = 0;
        mController.enabled = mERoadPointType == ERoadPointType.None;

        if (mERoadPointType == ERoadPointType.None)
        {
            mTrans.rotation = Quaternion.Euler(new Vector3(0, mRPEndAngle, 0));
        }
        else if (mERoadPointType == ERoadPointType.SType)
        {
            // The S-type camera mode set here is reset to None by DealyEndRoadPoint 0.8 seconds
            // after the segment ends.
            SEHCameraManage.Instance.pSmoothFollow.SetCamStatue(ESmoothFollow.RoadPointS);
            SEHCameraManage.Instance.SetFOV(80f);
        }
    }

    private void SetRunStatue(ERunType type)
    {
        mERunType = type;
    }

    /// <summary>
    /// All resets the helper components first and then each flag group; isReborn is passed only to
    /// the resets that behave differently on reborn.
    /// </summary>
    private void ClearInfoData(EClearInfoData type, bool isReborn = false)
    {
        if (type == EClearInfoData.All)
        {
            ResetSEHComponent(isReborn);

            ResetLayer(); 
            ResetLeft(isReborn); 
            ResetRight(isReborn);
            ResetJump(isReborn); 
            ResetDrop(); 
            ResetBlowFly(); 
            ResetDown(); 
            ResetFaint(); 
            ResetShoot(); 
            ResetBouns(); 
            ResetHeadBack(); 
        }
        else if (type == EClearInfoData.A0_Layer)
        {
            ResetLayer();
        }
        else if (type == EClearInfoData.A1_Left)
        {
            ResetLeft();
        }
        else if (type == EClearInfoData.A2_Right)
        {
            ResetRight();
        }
        else if (type == EClearInfoData.A3_Jump)
        {
            ResetJump();
        }
        else if (type == EClearInfoData.A4_Drop)
        {
            ResetDrop();
        }
        else if (type == EClearInfoData.A5_BlowFly)
        {
            ResetBlowFly();
        }
        else if (type == EClearInfoData.A6_Down)
        {
            ResetDown();
        }
        else if (type == EClearInfoData.A7_Faint)
        {
            ResetFaint();
        }
        else if (type == EClearInfoData.A8_Shoot)
        {
            ResetShoot();
        }
        else if (type == EClearInfoData.A9_Bouns)
        {
            ResetBouns();
        }
        else if (type == EClearInfoData.B1_HeadBack)
        {
            ResetHeadBack();
        } 
    }

    /// <summary>
    /// Outside reborn, the death type is also cleared, so SubDead and Revive no longer act on a
    /// previous death.
    /// </summary>
    private void ResetSEHComponent(bool isReborn)
    {
        if(mSEHCol!=null)
        {
            mSEHCol.NotifyResetCol();
        }
        if(mSEHSki!=null)
        {
            mSEHSki.ClearSkill();
        }
        if(mSEHPhy!=null)
        {
            mSEHPhy.NotifyResetPhy();
        }

        if (!isReborn)
        {
            SetDieStatue(EDieEventType.None);
        }
    }

    /// <summary>
    /// Clearing ground here means the next RayGroundLogic must find the floor again before jumping
    /// or lane-change animations are allowed.
    /// </summary>
    private void ResetLayer()
    {
        SetGround(false);
    }

    /// <summary>
    /// On reborn the left flag is kept; SwitchRoadLogic then resolves it against m_fLRValue, which
    /// Revive sets to the respawn lane x.
    /// </summary>
    private void ResetLeft(bool isReborn = false)
    {
        if (!isReborn)
        {
            mIsLeft = false;
        }
        mIsLeftAni = false;
    }

    private void ResetRight(bool isReborn = false)
    {
        if (!isReborn)
        {
            mIsRight = false;
        }
        mIsRightAni = false;
    }

    /// <summary>
    /// A buffered jump is dropped only on reborn; ordinary landings leave it for CommonJumpDone to
    /// replay.
    /// </summary>
    private void ResetJump(bool isReborn = false)
    {
        if (isReborn)
        {
            mJumpRecord = 0;
        }
        SetJumpStatue(EJumpType.None);
    }

    private void ResetDrop()
    {
        mIsDropAni = false;
    }

    /// <summary>
    /// Calls the setter only when a blow-fly is active, so the camera is not touched otherwise.
    /// </summary>
    private void ResetBlowFly()
    {
        if (mEBlowFlyStatue != EBlowFlyStatue.None)
        {
            SetBlowFlyStatue(EBlowFlyStatue.None);
        }
    }

    /// <summary>
    /// Restores the controller shape cached in OnCreate, resets the roll collider data and ends the
    /// roll speed-up, whether the roll began on the ground or in the air.
    /// </summary>
    private void ResetDown()
    {
        mIsDown = false;
        mIsDownAni = false;
        mIsRollAni = false;

        mController.height = mControlHeight;
        mController.radius = mControlRadius;
        mController.center = mControlCenter;

        if (mSEHCol != null)
        {
            mSEHCol.RollResetColData();
        }

        if (mSEHSki != null)
        {
            mSEHSki.ActiveDownSpeedUp(false);
        }
    }

    private void ResetFaint()
    {
        mIsFaint = false;
    }

    private void ResetShoot()
    {
        mIsShootAni = false;
    }

    private void ResetBouns()
    {
        mIsBounsAni = false;
    }

    /// <summary>
    /// Resetting the timer means HeadBack needs another full second of Run before it can play
    /// again.
    /// </summary>
    private void ResetHeadBack()
    {
        mIsHeadBackAni = false;
        mHeadBackTimer = 0;
    }

    /// <summary>
    /// Locked states only run the death slide. Otherwise the step logic fills mCurVelocity in local
    /// space, and it is rotated by the current body rotation and passed as the displacement to
    /// CharacterController.Move; on road points RoadPointLogic has already moved the body.
    /// </summary>
    protected sealed override void OnFixedUpdate()
    {
        if (LockStatue())
        {
            SubDead();
        }
        else
        {
            SubFixed();
            RewriteOnFixedUpdate();
            if (mERoadPointType == ERoadPointType.None)
            {
                mCurQuat = mTrans.rotation;
                mMoveDir = mCurQuat * mCurVelocity;
                mController.Move(mMoveDir);
            }
        }
    }

    /// <summary>
    /// Acts only while dead. Normal and Fly slide down 4 units per second until the ground is
    /// within 0.15, and Fly also pulls the model toward the camera point at a lerp rate of 15 ×
    /// deltaTime.
    /// </summary>
    private void SubDead()
    {
        if (IsPlayerDie())
        {
            bool mFlag = RayGroundCheck(0.15f);
            if (mEDieEventType == EDieEventType.Normal)
            {
                if (!mFlag)
                {
                    mTrans.Translate(GetDownDir() * Time.deltaTime * 4.0f);
                }
            }
            else if (mEDieEventType == EDieEventType.Fly)
            {
                if (!mFlag)
                {
                    mTrans.Translate(GetDownDir() * Time.deltaTime * 4.0f);
                }
                float mVal = Time.deltaTime * 15.0f;
                mTransModel.localPosition = Vector3.Lerp(mTransModel.localPosition, mCamarePoint.localPosition, mVal);
            }
        }
    }

    /// <summary>
    /// Order matters: speed is set first so RoadPointLogic uses this step's forward speed, and the
    /// ground ray runs before JumpLogic and BlowFlyLogic so their landing checks see a fresh ground
    /// flag.
    /// </summary>
    private void SubFixed()
    {
        SpeedValueLogic();
        RayGroundLogic();
        SwitchRoadLogic();
        JumpLogic();
        BlowFlyLogic();
        RoadPointLogic();
    }

    /// <summary>
    /// Priority is boss fight, blow-fly, speed-up, roll speed-up, rocket, then normal; only the
    /// first matching branch sets forward speed. IncreaseSpeedLogic runs after all of them.
    /// </summary>
    private void SpeedValueLogic()
    {
        if (m_bIsBossWar)
        {
            mCurVelocity.z = GetCaculate(m_fInBossMoveSpeed);
        }
        else if (mEBlowFlyStatue != EBlowFlyStatue.None)
        {
            float m_fReduceSpeed = 0.03f;
            float m_fDesReduceSpeed = 1.0f;
            // Blow-fly slows forward speed by 3 percent per speed tier: at tier 4 the factor is 1
            // − 0.12 = 0.88.
            m_fReduceSpeed = m_fReduceSpeed * m_iAddSpeedID;
            m_fDesReduceSpeed -= m_fReduceSpeed;

            mCurVelocity.z = GetCaculate(mCharacterData.fMoveSpeed * GetSpeedCoefficient()) * m_fDesReduceSpeed;
        }
        else if (IsSpeedUp())
        {
            float val = GetCaculate(mCharacterData.fMoveSpeed * GetSpeedCoefficient() + mCharacterData.fSpeedUpValue);
            mCurVelocity.z = val;
        }
        else if (IsDownSpeedUp())
        {
            float val = GetCaculate(mCharacterData.fMoveSpeed * GetSpeedCoefficient() + mCharacterData.pRollSpeedUp);
            mCurVelocity.z = val;
        }
        else if (IsRocket())
        {
            switch (mSEHSki.pERocketStatue)
            {
                case SEHCharacterSki.ERocketStatue.Idle:
                    NormalSpeedLogic(0.8f);
                    // Rocket Idle flies at 80 percent speed, climbing until 3 units above the
                    // float height and then holding level.
                    if (mTrans.position.y - SingletonNoMono<SEHComponent>.Instance.pFloatRocketHeight < 3.0f)
                    {
                        mCurVelocity.y = GetJumpUpSpeed() * 0.02f;
                    }
                    else if (mCurVelocity.y != 0)
                    {
                        mCurVelocity.y = 0;
                    }
                    break;
                case SEHCharacterSki.ERocketStatue.Jump:
                    float val = GetCaculate(mCharacterData.fAddCannonSpeed);
                    mCurVelocity.z = val;
                    // Rocket Jump climbs to a fixed y of 22. The else-if runs only while vertical
                    // speed is still non-zero, so the speed lines and camera move start once, at
                    // the step where the climb stops.
                    if (mTrans.position.y < 22)
                    {
                        mCurVelocity.y = GetJumpUpSpeed() * 0.02f;
                    }
                    else if (mCurVelocity.y != 0)
                    {
                        mCurVelocity.y = 0;
                        if (SEHCameraManage.Instance != null)
                        {
                            SEHCameraManage.Instance.ShowSpeedLine1Eff(true);
                            SEHCameraManage.Instance.ShowSpeedLine2Eff(true, new Vector3(0, -2.6f, 0));
                            SEHCameraManage.Instance.StartCameraMove(true, new Vector3(0, -2.0f, 0), true, new Vector3(14, 0, 0), 4.0f);
                        }
                    }
                    break;
                case SEHCharacterSki.ERocketStatue.Hide:
                    NormalSpeedLogic(0.8f);
                    break;
                case SEHCharacterSki.ERocketStatue.Down:
                    // Rocket Down applies normal falling and full forward speed until the skill
                    // component leaves this state.
                    DoFallingCaculate();
                    NormalSpeedLogic();
                    break;
            }
        }
        else
        {
            NormalSpeedLogic();
        }

        IncreaseSpeedLogic();
    }

    private void NormalSpeedLogic(float extraVal = 1)
    {
        mCurVelocity.z = GetCaculate(mCharacterData.fMoveSpeed * GetSpeedCoefficient() * extraVal);
    }

    /// <summary>
    /// Only endless mode ramps up, and it stops at the last coefficient index. With five
    /// coefficients the tier reaches 4 after 4 × 30 = 120 seconds, and the run animation speed
    /// follows the same tier, clamped to its own list.
    /// </summary>
    private void IncreaseSpeedLogic()
    {
        if (mIsEndlessMode)
        {
            if (m_iAddSpeedID < (mCharacterData.pLstSpeedCoefficient.Count - 1))
            {
                mAddSpeedTimer += Time.deltaTime;
                if (mAddSpeedTimer >= 30.0f)
                {
                    mAddSpeedTimer = 0;
                    m_iAddSpeedID++;
                    m_iAddSpeedID = PreventAryOutID(m_iAddSpeedID, mCharacterData.pLstSpeedCoefficient.Count);

                    mSEHAni.SetAniSpeed(mCharacterData.pLstRunAnimSpeed[PreventAryOutID(m_iAddSpeedID, mCharacterData.pLstRunAnimSpeed.Count)]);
                }
            }
        }
    }

    /// <summary>
    /// 获取速度的系数
    /// </summary>
    /// <returns></returns>
    public float GetSpeedCoefficient()
    {
        // Endless mode uses the time-based tier; levels use the fixed pPassSpeedIndex from the
        // character data.
        if (mIsEndlessMode)
        {
            return mCharacterData.pLstSpeedCoefficient[m_iAddSpeedID];
        }
        return mCharacterData.pLstSpeedCoefficient[mCharacterData.pPassSpeedIndex];
    }

    public float GetSpeedFactor()
    {
        // Ratio of forward speed to 0.72, never below 1: a speed of 0.9 gives 1.25, and 0.5 gives
        // 1.
        float mFactor = mCurVelocity.z / 0.72f;
        if (mFactor < 1.0f)
        {
            mFactor = 1.0f;
        }
        return mFactor;
    }

    /// <summary>
    /// Casts down from the body position against a fixed set of five layers. A hit records the
    /// ground height and mPreHeight (hit + 0.2); a miss clears the grounded flag. The longer 1.3
    /// probe in RayGroundLogic updates the same fields.
    /// </summary>
    private bool RayGroundCheck(float distance = 0.15f)
    {
        bool mRayFlag = false;
        RaycastHit mHit;
        int mMask = 1 << 4 |
                            1 << 13 |
                            1 << 18 |
                            1 << 20 |
                            1 << 22;
        if (Physics.Raycast(mTrans.position, GetDownDir(), out mHit, distance, mMask))
        {
            mRayFlag = true;
            m_fGroundHeight = mHit.point.y;
            mPreHeight = mHit.point.y + 0.2f; 
        }
        else
        {
            if (mIsGround)
            {
                SetGround(false);
            }
        }
        return mRayFlag;
    }

    private void RayGroundLogic()
    {
        bool mRayFlag = RayGroundCheck();

        // On road points the body counts as grounded every step, which lets lane-change animations
        // and jump landings work there.
        if (mERoadPointType != ERoadPointType.None)
        {
            SetGround(true);
        }

        if (!mIsGround)
        {
            if (mRayFlag)
            {
                SetGround(true);
            }
            else
            {
                // Jumps, rockets and blow-fly manage their own vertical velocity, so natural
                // falling is skipped for them.
                if (mEJumpType != EJumpType.None ||
                    IsRocket()||
                    mEBlowFlyStatue != EBlowFlyStatue.None)
                {
                    return;
                }

                // The drop animation and falling camera start once per fall, and only when no
                // ground is found within 1.3 units, so small steps down do not trigger them.
                if (mIsDropAni == false)
                {
                    if (RayGroundCheck(1.3f) == false)
                    {
                        mIsDropAni = true;
                        mSEHAni.PlayAni(ESEHAniType.Drop, 1f);
                        SEHCameraManage.Instance.pSmoothFollow.ActiveFallingFollow(true, 2.0f);
                    }
                }

                if (mIsDown)
                {
                    DoFastFallingCaculate();
                }
                else
                {
                    DoFallingCaculate();
                }
            }
        }
        else
        {
            // On landing after a drop the flag is cleared and Run is cross-faded back in; the
            // falling camera is turned off whenever it is still on.
            if (mIsDropAni)
            {
                ClearInfoData(EClearInfoData.A4_Drop);
                PlayCrossFadeRun();
            }
            if (SEHCameraManage.Instance.pSmoothFollow.pIsFallingFollow)
            {
                SEHCameraManage.Instance.pSmoothFollow.ActiveFallingFollow(false,0);
            }
        }
    }

    /// <summary>
    /// Side speed comes from the speed-tier table, multiplied by mJumpLRSideSpeed while airborne or
    /// on a rocket.
    /// </summary>
    private void SwitchRoadLogic()
    {
        float mSpeedOffset = 1.0f;
        if (mEJumpType != EJumpType.None || IsRocket())
        {
            mSpeedOffset = mJumpLRSideSpeed;
        }
        mSideSpeed = GetCaculate(GetSideMoveSpeed()) * mSpeedOffset;

        mRoadPosX = m_fCurRoadPos[m_iCurRoadPosID];
        mCurRoadPosX = mTrans.position;
        if (mIsLeft)
        {
            // Example from x 0 to lane −4.4 at side speed 0.5: m_fLRValue runs 0, −0.5 … −4.0,
            // −4.5, since −4.0 is still above −4.1. The next step fails the test and snaps x to
            // −4.4.
            if (m_fLRValue > (mRoadPosX + 0.3f))
            {
                mCurVelocity.x = -mSideSpeed;
                m_fLRValue -= mSideSpeed;
            }
            else
            {
                // The x snap is skipped on road points because the waypoint path positions the
                // body there.
                if (mERoadPointType == ERoadPointType.None)
                {
                    mCurRoadPosX.x = mRoadPosX;
                    mTrans.position = mCurRoadPosX;
                }
                m_fLRValue = mRoadPosX;
                mCurVelocity.x = 0;
                mIsLeft = false;

                // A lane press made during the change is replayed only now, after the flag is
                // cleared, so it is not swallowed by the in-progress guard.
                NeedMoveLRMove();
            }
        }
        else if (mIsRight)
        {
            if (m_fLRValue < (mRoadPosX - 0.3f))
            {
                mCurVelocity.x = mSideSpeed;
                m_fLRValue += mSideSpeed;
            }
            else
            {
                if (mERoadPointType == ERoadPointType.None)
                {
                    mCurRoadPosX.x = mRoadPosX;
                    mTrans.position = mCurRoadPosX;
                }
                m_fLRValue = mRoadPosX;
                mCurVelocity.x = 0;
                mIsRight = false;

                NeedMoveLRMove();
            }
        }

        if (mEModelPos != EModelPos.None)
        {
            if (mEModelPos == EModelPos.Start)
            {
                // The model rises at 20 × deltaTime × the start rate until within 0.03 of the lift
                // height, then falls back at 8 × deltaTime × the middle rate until within 0.01 of
                // zero.
                mTransModel.localPosition = Vector3.Lerp(mTransModel.localPosition, mModelPos, Time.deltaTime * 20.0f * mModelPosTimeStartVal);
                if (Vector3.Distance(mTransModel.localPosition, mModelPos) < 0.03f)
                {
                    mTransModel.localPosition = mModelPos;
                    SetModelPos(EModelPos.Middle);
                }
            }
            else if (mEModelPos == EModelPos.Middle)
            {
                mTransModel.localPosition = Vector3.Lerp(mTransModel.localPosition, Vector3.zero, Time.deltaTime * 8.0f * mModelPosTimeMidVal);
                if (Vector3.Distance(mTransModel.localPosition, Vector3.zero) < 0.01f)
                {
                    mTransModel.localPosition = Vector3.zero;
                    SetModelPos(EModelPos.End);
                }
            }
        }

        if (mEModelRota != EModelRota.None)
        {
            if (mEModelRota == EModelRota.Start)
            {
                // The rocket tilt eases to ±30° and back at 16 × deltaTime, with each phase ending
                // within 0.05°.
                mTransModel.localRotation = Quaternion.Lerp(mTransModel.localRotation, mModelRota, Time.deltaTime * 16.0f);
                if (Quaternion.Angle(mTransModel.localRotation, mModelRota) < 0.05f)
                {
                    mTransModel.localRotation = mModelRota;
                    SetModelRota(EModelRota.Middle);
                }
            }
            else if (mEModelRota == EModelRota.Middle)
            {
                mTransModel.localRotation = Quaternion.Lerp(mTransModel.localRotation, Quaternion.identity, Time.deltaTime * 16.0f);
                if (Quaternion.Angle(mTransModel.localRotation, Quaternion.identity) < 0.05f)
                {
                    mTransModel.localRotation = Quaternion.identity;
                    SetModelRota(EModelRota.End);
                }
            }
        }
    }

    /// <summary>
    /// Road-point jumps keep their own path until landing, chosen by the jump road type fixed at
    /// take-off.
    /// </summary>
    private void JumpLogic()
    {
        if (mEJumpType != EJumpType.None)
        {

            if (mEJumpRoadType == EJumpRoadType.Normal)
            {
                NormalJump();
            }
            else
            {
                RoadPointJump();
            }
        }
    }

    private void NormalJump()
    {
        if (mEJumpType == EJumpType.JumpUp)
        {
            if (mIsDown)
            {
                DoFastFallingCaculate();
            }
            else
            {
                // Gravity per step is jumpDown × 0.0245 × 1 while rising and × 0.6 while falling.
                // With jumpDown 2 the rise loses 0.049 per step, so a 0.45 start peaks after about
                // 9 to 10 steps.
                mCurVelocity.y -= GetJumpDownSpeed() * mJumpSpeedOffset * mJumpSpeedUp;
            }
            // At the apex vertical speed is zeroed and the falling phase begins; landing is
            // checked only in that phase, because SetGround refuses ground while rising.
            if (mCurVelocity.y <= 0)
            {
                mCurVelocity.y = 0;
                SetJumpStatue(EJumpType.JumpDown);
            }
        }
        else if (mEJumpType == EJumpType.JumpDown)
        {
            if (mIsDown)
            {
                DoFastFallingCaculate();
            }
            else
            {
                mCurVelocity.y -= GetJumpDownSpeed() * mJumpSpeedOffset * mJumpSpeedDown;
            }
            if (mIsGround)
            {
                CommonJumpDone();
            }
        }
    }

    private void RoadPointJump()
    {
        if (mEJumpType == EJumpType.JumpUp)
        {
            if (mIsDown)
            {
                DoFastFallingInRoadPoint(mRoadPointJumpHeight);
            }
            else
            {
                mTransMixed.localPosition = Vector3.Lerp(mTransMixed.localPosition, mRoadPointJumpHeight, Time.deltaTime * mRoadPointJumpSpeed);
            }
            // The lerp never quite reaches the target, so the rise ends at 4.8 and the fall at
            // 0.2, with snaps to the exact values.
            if (mTransMixed.localPosition.y >= 4.8f)
            {
                mTransMixed.localPosition = mRoadPointJumpHeight;
                SetJumpStatue(EJumpType.JumpDown);
            }
        }
        else if (mEJumpType == EJumpType.JumpDown)
        {
            if (mIsDown)
            {
                DoFastFallingInRoadPoint(Vector3.zero);
            }
            else
            {
                mTransMixed.localPosition = Vector3.Lerp(mTransMixed.localPosition, Vector3.zero, Time.deltaTime * mRoadPointJumpSpeed);
            }
            if (mTransMixed.localPosition.y <= 0.2f)
            {
                mTransMixed.localPosition = Vector3.zero;
                CommonJumpDone();
            }
        }
    }

    /// <summary>
    /// After landing the jump state and count are reset. Run plays again unless a speed-up or air
    /// roll owns the animation, and a jump pressed during the previous jump is performed now.
    /// </summary>
    private void CommonJumpDone()
    {
        mCurVelocity.y = 0;

        if (mSEHEft != null)
        {
            mSEHEft.ActiveDropEft(true);
        }

        ClearInfoData(EClearInfoData.A3_Jump);
        if (!mSEHSki.pIsSpeedUp && !mIsRollAni)
        {
            PlayRunAni();
        }

        if (mJumpRecord != 0)
        {
            mJumpRecord = 0;
            CallJump();
        }
    }

    private void BlowFlyLogic()
    {
        if (mEBlowFlyStatue != EBlowFlyStatue.None)
        {
            if (mEBlowFlyStatue == EBlowFlyStatue.Jump)
            {
                // Blow-fly Jump loses GetCaculate(1) per step until vertical speed reaches zero;
                // Fly then drifts for 0.1 seconds with a smaller decrement before Down.
                mCurVelocity.y -= GetCaculate(m_fBlowFlyDownValue);
                if (mCurVelocity.y <= 0)
                {
                    SetBlowFlyStatue(EBlowFlyStatue.Fly);
                }
            }
            else if (mEBlowFlyStatue == EBlowFlyStatue.Fly)
            {
                mCurVelocity.y -= GetCaculate(0.05f);
                m_fCurBlowFlyTime += Time.deltaTime;
                if (m_fCurBlowFlyTime >= 0.1f)
                {
                    SetBlowFlyStatue(EBlowFlyStatue.Down);
                }
            }
            else if (mEBlowFlyStatue == EBlowFlyStatue.Down)
            {
                mCurVelocity.y -= GetCaculate(m_fBlowFlyDownValue);
                // Landing is only detected in Down, because SetGround refuses ground during Jump
                // and Fly.
                if (mIsGround)
                {
                    if (mSEHEft != null)
                    {
                        mSEHEft.ActiveDropEft(true);
                    }
                    ClearInfoData(EClearInfoData.A5_BlowFly);
                    PlayRunAni();
                }
            }
        }
    }

    /// <summary>
    /// A lane switch can leave the index at Count, which is clamped to the last point. An empty
    /// path does nothing. The body moves toward the waypoint at forward speed × 50 × deltaTime,
    /// moves on to the next one within 2 units, and ends the segment after the last.
    /// </summary>
    private void RoadPointLogic()
    {
        if (mERoadPointType != ERoadPointType.None)
        {
            if (mRPIndex >= mListCurRP.Count)
            {
                mRPIndex = mListCurRP.Count - 1;
            }
            if (mListCurRP.Count < 1)
            {
                return;
            }

            mCurRoadPoint = mListCurRP[mRPIndex];
            Vector3 mDirction = mCurRoadPoint - mTrans.position;
            RoadPointSurfaceNormal(mDirction);

            Vector3 mMovePos = mTrans.position + mDirction.normalized * mCurVelocity.z * 50.0f * Time.deltaTime;
            mRigidBody.MovePosition(mMovePos);

            float mDis = Vector3.Distance(mTrans.position, mCurRoadPoint);
            if (mDis < 2.0f)
            {
                mRPIndex++;
            }
            if (mRPIndex >= mListCurRP.Count)
            {
                EndRoadPoint();
            }
        }
    }

    /// <summary>
    /// With hit normal n and direction d, forward = d × n and up = n × forward, which is d with its
    /// n component removed. LookRotation(up, n) therefore faces along the path flattened onto the
    /// surface, with the surface normal as up; the rotation eases at 3 × deltaTime. Without a hit,
    /// world up is used.
    /// </summary>
    private void RoadPointSurfaceNormal(Vector3 dirction)
    {
        RaycastHit mHit;
        Vector3 mGetRaySpot = mTrans.TransformPoint(mPosCenter);
        bool mGetRayFlag = Physics.Raycast(mGetRaySpot, GetDownDir(), out mHit, 100.0f, 1 << 13);

        Vector3 dir = dirction;
        Vector3 right;
        if (mGetRayFlag)
        {
            right = mHit.normal;
        }
        else
        {
            right = Vector3.up;
        }
        Vector3 forward = Vector3.Cross(dir, right);
        Vector3 up = Vector3.Cross(right, forward);
        Quaternion mCurRota = mTrans.rotation;
        Quaternion mEndRota = Quaternion.LookRotation(up, right);
        mTrans.rotation = Quaternion.Lerp(mCurRota, mEndRota, Time.deltaTime * 3.0f);
    }

    protected virtual void RewriteOnFixedUpdate()
    {
    }

    /// <summary>
    /// The cave-in check runs only while unlocked.
    /// </summary>
    protected sealed override void OnLimitFixedUpdate()
    {
        if (LockStatue())
        {
            return;
        }

        CheckRoleCavedIn();
    }

    /// <summary>
    /// With nothing at all within 200 units below, on any default raycast layer, the body is put
    /// back at the last ground height plus 0.2.
    /// </summary>
    private void CheckRoleCavedIn()
    {
        if (!Physics.Raycast(mTrans.position, GetDownDir(), 200f))
        {
            Vector3 mPos = mTrans.position;
            mPos.y = mPreHeight;
            mTrans.position = mPos;
        }
    }

    protected sealed override void OnUpdate()
    {
        // User control runs before the lock check, so subclass input handling still runs while
        // locked; each Call method checks LockStatue itself.
        OnUserCtl();
        if (LockStatue())
        { 
            return;
        } 

        SubUpdate();
        RewriteOnUpdate();
    }

    protected virtual void OnUserCtl()
    {
    }

    private void SubUpdate()
    {
        ResetFollowHight();
    }

    /// <summary>
    /// Turns off the camera height follow that a blow-fly or jump turned on, but only once the
    /// runner is plainly running on the ground.
    /// </summary>
    private void ResetFollowHight()
    {
        //重置摄像机的高度跟随
        if (mIsGround &&
            mEBlowFlyStatue == EBlowFlyStatue.None &&
            mEJumpType == EJumpType.None &&
            !IsRocket())
        {
            if(SEHCameraManage.Instance != null)
                SEHCameraManage.Instance.pSmoothFollow.pIsFollowTargetHight = false;
        }
    }

    protected virtual void RewriteOnUpdate()
    {
    }

    protected sealed override void OnLimitUpdate()
    {
        if (LockStatue())
        {
            return;
        }
        SunLimitUpdate();
    }

    private void SunLimitUpdate()
    {
        HeadBackLogic();
        FootLightLogic();
    }

    /// <summary>
    /// While the animation component reports Run on layer 0, time accumulates. After one second
    /// HeadBack plays, and it blocks lane-change animations through CanPlayLRAni until
    /// NotifyHeadBackAniDone or a reset.
    /// </summary>
    private void HeadBackLogic()
    {
        if (mIsHeadBackAni == false)
        {
            if (mSEHAni.GetIsSpecificName("Run", 0))
            {
                mHeadBackTimer += Time.deltaTime;
                if (mHeadBackTimer >= 1)
                {
                    mIsHeadBackAni = true;
                    mSEHAni.PlayAni(ESEHAniType.HeadBack, 1f);
                }
            }
            else
            {
                mHeadBackTimer = 0;
            }
        }
    }

    /// <summary>
    /// A short 0.15 ray against a single layer; the run effect is allowed only on ground tagged
    /// FootLight.
    /// </summary>
    private void FootLightLogic()
    {
        mIsFootLight = false;
        RaycastHit mHit;
        int mMask = 1 << 13;

        bool mRayFlag = Physics.Raycast(mTrans.position, GetDownDir(), out mHit, 0.15f, mMask);
        if (mRayFlag && mHit.transform != null && mHit.transform.gameObject.CompareTag("FootLight"))
        {
            mIsFootLight = true;
        }
    }

    //播放站立动画
    public void PlayIdleAni()
    {
        mSEHAni.PlayAni(ESEHAniType.Idle, 1f);
    }

    //播放跑步动画
    public void PlayRunAni()
    {
        mSEHAni.PlayAni(ESEHAniType.Run, 1f);
    }

    /// <summary>
    /// 播放射击动画
    /// </summary>
    public void PlayShootAni(bool isLeft)
    {
        // The flag blocks lane-change animations until NotifyShootAniDone; isLeft picks Shooting2,
        // otherwise Shooting1.
        mIsShootAni = true;

        if (isLeft)
        {
            mSEHAni.PlayAni(ESEHAniType.Shooting2, 1f);
        }
        else
        {
            mSEHAni.PlayAni(ESEHAniType.Shooting1, 1f);
        }
    }

    /// <summary>
    /// 播放奖励动画
    /// </summary>
    public void PlayeBounsAnim()
    {
        // Blocks lane-change animations until NotifyBounsAniDone clears it.
        mIsBounsAni = true;
        mSEHAni.PlayAni(ESEHAniType.Bonus, 1f);
    }

    //播放使用技能动画
    public void PlaySkillAni()
    {
        mSEHAni.PlayAni(ESEHAniType.Start, 1.0f);
    }

    public void PlayCrossFadeRun()
    {
        mSEHAni.CrossFadeRun();
    }

    public void PlayVictroyAni()
    {
        mSEHAni.PlayAni(ESEHAniType.Victory2, 1f);
    }

    //下落
    private void DoFallingCaculate()
    {
        // Once vertical speed reaches −5 it is held there, so falls have a terminal speed; the
        // step that crosses −5 can go slightly below it before the next step clamps.
        if (mCurVelocity.y <= -5)
        {
            mCurVelocity.y = -5;
        }
        else
        {
            mCurVelocity.y -= GetCaculate(mCharacterData.fNaturalDownSpeed);
        }
    }

    //快速下落
    private void DoFastFallingCaculate()
    {
        // Rolling in the air falls at 3.5 times the roll speed per step, with no terminal cap.
        mCurVelocity.y -= GetCaculate(mCharacterData.fJumpRollSpeed * 3.5f);
    }

    //快速下落（路点）
    private void DoFastFallingInRoadPoint(Vector3 target)
    {
        mTransMixed.localPosition = Vector3.Lerp(mTransMixed.localPosition, target, Time.deltaTime * mRoadPointJumpSpeed * 2.0f);
    }

    /// <summary>
    /// Clamps an index into 0 … length − 1: (5, 3) gives 2 and (−1, 3) gives 0. A length of 0
    /// returns −1 for any non-negative id.
    /// </summary>
    int PreventAryOutID(int _id, int _length)
    {
        int mID = _id;
        if (mID < 0)
        {
            mID = 0;
        }
        else if (_id >= _length)
        {
            mID = _length - 1;
        }
        return mID;
    }

    /// <summary>
    /// 获取角色当前距离，并增加修正误差
    /// </summary>
    public int GetRoleDis()
    {
        // The cast truncates toward zero: z 123.9 with offset 0.5 gives 124.
        return (int)(mTrans.position.z + mChangeDistanceOffset);
    }

    /// <summary>
    /// 获取人物当前速度
    /// </summary>
    public float GetPlayerCurSpeed()
    {
        return mCurVelocity.z;
    }

    /// <summary>
    /// Endless mode uses the time-based tier, levels the configured one; the per-tier lookups below
    /// clamp this index into each table's length.
    /// </summary>
    public int GetSpeedIndex()
    {
        if (mIsEndlessMode)
        {
            return m_iAddSpeedID;
        }
        else
        {
            return mCharacterData.pPassSpeedIndex;
        }
    }

    private float GetModelPosTimeStartVal()
    {
        int mIndex = PreventAryOutID(GetSpeedIndex(), mCharacterData.pLRPosStartTimeSpeed.Count);
        return mCharacterData.pLRPosStartTimeSpeed[mIndex];
    }

    private float GetModelPosTimeMidVal()
    {
        int mIndex = PreventAryOutID(GetSpeedIndex(), mCharacterData.pLRPosMiddleTimeSpeed.Count);
        return mCharacterData.pLRPosMiddleTimeSpeed[mIndex];
    }

    private float GetLRAniSpeed()
    {
        int mIndex = PreventAryOutID(GetSpeedIndex(), mCharacterData.pLRAniSpeed.Count);
        return mCharacterData.pLRAniSpeed[mIndex];
    }

    private float GetOffGroundVal()
    {
        if (mERunType == ERunType.Dive)
        {
            return 1.0f;
        }
        else
        {
            return 0;
        }
    }

    private float GetJumpUpSpeed()
    {
        int mIndex = PreventAryOutID(GetSpeedIndex(), mCharacterData.pJumpUpSpeed.Count);
        return mCharacterData.pJumpUpSpeed[mIndex];
    }

    private float GetJumpDownSpeed()
    {
        int mIndex = PreventAryOutID(GetSpeedIndex(), mCharacterData.pJumpDownSpeed.Count);
        return mCharacterData.pJumpDownSpeed[mIndex];
    }

    private float GetSideMoveSpeed()
    {
        int mIndex = PreventAryOutID(GetSpeedIndex(), mCharacterData.pListSideMoveSpeed.Count);
        return mCharacterData.pListSideMoveSpeed[mIndex];
    }

    public float DisplaySpeedCoefficient()
    {
        // Unlike the lookups above, the tier index is used here without clamping.
        return mCharacterData.pLstSpeedCoefficient[GetSpeedIndex()];
    }

    private bool LockMove()
    {
        return false;
    }

    /// <summary>
    /// 现在还要移动左右移动
    /// </summary>
    private void NeedMoveLRMove()
    {
        // The queued value stores the direction as pressed. Replaying through CallLMove or
        // CallRMove applies the chase swap again, so the replay matches the original press.
        if (m_iNeedMoveLRType == 1)
        {
            CallLMove();
        }
        if (m_iNeedMoveLRType == 2)
        {
            CallRMove();
        }
        m_iNeedMoveLRType = 0;
    }

    /// <summary>
    /// Lane-change animations play only for plain grounded running, not while rolling, jumping, on
    /// a rocket, shooting, speeding up, fainting, or playing bonus or head-back animations.
    /// </summary>
    private bool CanPlayLRAni()
    {
        if (mIsGround &&
            !mIsDown &&
            mEJumpType == EJumpType.None &&
            !IsRocket() &&
            !mIsShootAni &&
            !IsSpeedUp() &&
            !mIsFaint &&
            !mIsBounsAni&&
            !mIsHeadBackAni)
        {
            return true;
        }
        return false;
    }

    public void CallLMove()
    {
        if (LockStatue() || LockMove())
        {
            return;
        }
        // While a chase is active the controls are mirrored: a left press moves right.
        if (IsChasing())
        {
            RMoveBehavior();
        }
        else
        {
            LMoveBehavior();
        }
    }

    private void LMoveBehavior()
    {
        // A second press in the same direction is queued instead of stacking. The queued code is
        // stored pre-swapped when chasing, so it replays as the original input.
        if (mIsLeft)
        {
            if (IsChasing())
            {
                m_iNeedMoveLRType = 2;
            }
            else
            {
                m_iNeedMoveLRType = 1;
            }
            return;
        }
        // On road points the press also shifts to the neighbouring parallel path and re-targets
        // the waypoint after the nearest one.
        if (mERoadPointType != ERoadPointType.None)
        {
            mRPSelectId--;
            RoadPointLRMove(1);
            CheckMinRoadPoint();
        }
        ClearInfoData(EClearInfoData.A2_Right);
        m_iNeedMoveLRType = 0;
        mIsLeft = true;
        m_iCurRoadPosID--;
        // At the left edge the index stays 0 and no animation plays, but mIsLeft is still set, so
        // SwitchRoadLogic settles x onto lane 0.
        if (m_iCurRoadPosID <= -1)
        {
            m_iCurRoadPosID = 0;
        }
        else
        {
            if (CanPlayLRAni())
            {
                mIsLeftAni = true;
                mSEHAni.PlayAni(ESEHAniType.Left, GetLRAniSpeed());
                SEHAudioManager.Instance.PlayAudio("qiedao", false, true, AudioType.Sound);

                float mHeight = mLRHeight;
                if (mERoadPointType != ERoadPointType.None)
                {
                    mHeight = 0.8f;
                }

                mModelPos = new Vector3(0, mHeight, 0);
                SetModelPos(EModelPos.Start);
            }

            // With a rocket the model tilts 30° about z; RMoveBehavior uses −30°.
            if (IsRocket())
            {
                mModelRota = Quaternion.Euler(new Vector3(0, 0, 30));
                SetModelRota(EModelRota.Start);
            }
        }
    }

    public void CallRMove()
    {
        if (LockStatue() || LockMove())
        {
            return;
        }
        if (IsChasing())
        {
            LMoveBehavior();
        }
        else
        {
            RMoveBehavior();
        }
    }

    /// <summary>
    /// Mirror of LMoveBehavior; the index is bounded by the last entry of the current lane table.
    /// </summary>
    private void RMoveBehavior()
    {
        if (mIsRight)
        {
            if (IsChasing())
            {
                m_iNeedMoveLRType = 1;
            }
            else
            {
                m_iNeedMoveLRType = 2;
            }
            return;
        }
        if (mERoadPointType != ERoadPointType.None)
        {
            mRPSelectId++;
            RoadPointLRMove(2);
            CheckMinRoadPoint();
        }
        ClearInfoData(EClearInfoData.A1_Left);
        m_iNeedMoveLRType = 0;
        mIsRight = true;
        m_iCurRoadPosID++;
        if (m_iCurRoadPosID > (m_fCurRoadPos.Length - 1))
        {
            m_iCurRoadPosID = m_fCurRoadPos.Length - 1;
        }
        else
        {
            if (CanPlayLRAni())
            {
                mIsRightAni = true;
                mSEHAni.PlayAni(ESEHAniType.Right, GetLRAniSpeed());
                SEHAudioManager.Instance.PlayAudio("qiedao", false, true, AudioType.Sound);
                float mHeight = mLRHeight;
                if (mERoadPointType != ERoadPointType.None)
                {
                    mHeight = 0.8f;
                }

                mModelPos = new Vector3(0, mHeight, 0);
                SetModelPos(EModelPos.Start);
            }

            if (IsRocket())
            {
                mModelRota = Quaternion.Euler(new Vector3(0, 0, -30));
                SetModelRota(EModelRota.Start);
            }
        }
    }

    public void CallJump()
    {
        // Jumps are refused during a blow-fly or rocket, since those own vertical motion.
        if (LockStatue() || mEBlowFlyStatue != EBlowFlyStatue.None ||IsRocket())
        {
            return;
        }
        JumpBehavior();
    }

    /// <summary>
    /// Any jump cancels speed-ups and a ground roll. Without double jump, a press in the air
    /// buffers one jump that CommonJumpDone fires on landing. With double jump, a press is accepted
    /// when grounded or falling and ignored while rising.
    /// </summary>
    private void JumpBehavior()
    {
        bool mIsDouble = false;
        if(mSEHSki != null)
        {
            mIsDouble = mSEHSki.pIsDoubleJump;
            mSEHSki.ResetAllSpeedUp();
        }

        NotifyDownAniDone();

        if (!mIsDouble)
        {
            if (mEJumpType != EJumpType.None)
            {
                if (mJumpRecord == 0)
                {
                    mJumpRecord++;
                }
            }
            else
            {
                SetJumpStatue(EJumpType.JumpUp);
            }
        }
        else
        {
            if (mEJumpType == EJumpType.None ||
                mEJumpType == EJumpType.JumpDown)
            {
                SetJumpStatue(EJumpType.JumpUp);
            }
        }
    }

    public void CallRoll()
    {
        // Pressing roll while already rolling does nothing, so the controller shape is not shrunk
        // twice.
        if (LockStatue() || mEBlowFlyStatue != EBlowFlyStatue.None || mIsDown || IsRocket())
        {
            return;
        }
        RollBehavior();
    }

    /// <summary>
    /// The controller shrinks to radius 0.1 and height 0. On the ground the Down animation and roll
    /// speed-up start. In the air, Drop2 plays, and the fall speeds up because the falling code
    /// checks mIsDown.
    /// </summary>
    private void RollBehavior()
    {
        mIsDown = true;
        if(mSEHSki!= null)
        {
            mSEHSki.ResetAllSpeedUp();
        }
        mController.center = new Vector3(0f, 0.1f, 0f);
        mController.height = 0f;
        mController.radius = 0.1f;

        mSEHCol.RollSetColData();
        if (mIsGround)
        {
            mIsDownAni = true;
            mSEHAni.PlayAni(ESEHAniType.Down, 1f);
            if(mSEHSki != null)
            {
                mSEHSki.ActiveDownSpeedUp(true);
            }
        }
        else
        {
            mIsRollAni = true;
            mSEHAni.PlayAni(ESEHAniType.Drop2, 1f);
        }
    }

    /// <summary>
    /// 释放被吹飞机制
    /// </summary>
    public void CallBlowFly()
    {
        if (LockStatue()||IsRocket())
        {
            return;
        }
        BlowFlyBehavior();
    }

    /// <summary>
    /// Speed-ups end first so SpeedValueLogic reaches its blow-fly branch.
    /// </summary>
    private void BlowFlyBehavior()
    {
        if(mSEHSki != null)
        {
            mSEHSki.ResetAllSpeedUp();
        }
        SetBlowFlyStatue(EBlowFlyStatue.Jump);
    }

    /// <summary>
    /// 改变左右道路
    /// </summary>
    /// <param name="_id"></param>
    public void ChangeRoadPos(int _id)
    {
        // Same table choice as GetRoadInfo, with unknown ids falling back to the first table. The
        // lane is carried over by matching the old x within ±1 in the new table: x 0 in the
        // three-lane table becomes index 3 in the seven-lane table. If nothing matches, the index
        // keeps its old value.
        float[] mPos = m_fCurRoadPos;
        if (_id == 0)
        {
            m_fSaveRoadPos = m_fThreeRoadPos;
            m_iSelectRoadPos = 0;
        }
        else if (_id == 1)
        {
            m_fSaveRoadPos = m_fThreeRoadPos2;
            m_iSelectRoadPos = 1;
        }
        else if (_id == 2)
        {
            m_fSaveRoadPos = m_fThreeRoadPos3;
            m_iSelectRoadPos = 1;
        }
        else
        {
            m_fSaveRoadPos = m_fThreeRoadPos;
            m_iSelectRoadPos = 0;
        }
        m_fCurRoadPos = m_fSaveRoadPos;
        ResetRoadPosID(mPos[m_iCurRoadPosID]);
    }

    /// <summary>
    /// Selects the first lane within ±1 of the value; the index is unchanged if none matches.
    /// </summary>
    public void ResetRoadPosID(float _value = 0)
    {
        for (int i = 0; i < m_fCurRoadPos.Length; i++)
        {
            if (m_fCurRoadPos[i] >= _value - 1 && m_fCurRoadPos[i] <= _value + 1)
            {
                m_iCurRoadPosID = i;
                break;
            }
        }
    }

    public void NotifyLRAniDone()
    {
        if (mIsLeftAni)
        {
            mIsLeftAni = false;
        }
        if (mIsRightAni)
        {
            mIsRightAni = false;
        }
    }

    /// <summary>
    /// Ends a faint only if one is active.
    /// </summary>
    public void NotifyLRCrashAniDone()
    {
        if (mIsFaint)
        {
            ClearInfoData(EClearInfoData.A7_Faint);
        }
    }

    public void NotifyDownAniDone()
    {
        // Clears the whole down state, controller shape included, only for a roll begun on the
        // ground; JumpBehavior calls it so that jumping cancels a ground roll.
        if (mIsDownAni)
        {
            ClearInfoData(EClearInfoData.A6_Down);
        }
    }

    public void NotifyRollAniDone()
    {
        // Counterpart for a roll begun in the air.
        if (mIsRollAni)
        {
            ClearInfoData(EClearInfoData.A6_Down);
        }
    }

    public void NotifyShootAniDone()
    {
        if (mIsShootAni)
        {
            ClearInfoData(EClearInfoData.A8_Shoot);
        }
    }

    public void NotifyBounsAniDone()
    {
        // Clears the bonus flag without checking it first.
        ClearInfoData(EClearInfoData.A9_Bouns);
    }

    public void NotifyHeadBackAniDone()
    {
        if (mIsHeadBackAni)
        {
            ClearInfoData(EClearInfoData.B1_HeadBack);
        }
    }

    /// <summary>
    /// 绊住
    /// </summary>
    public void Faint()
    {
        // Fainting is refused while locked or blown away.
        if (LockStatue() || mEBlowFlyStatue != EBlowFlyStatue.None)
        {
            return;
        }
        FaintBehavior();
    }

    /// <summary>
    /// 绊住行为
    /// </summary>
    private void FaintBehavior()
    {
        // The crash effect and animation follow the lane change in progress: moving left passes
        // "R" and plays LeftCrash, moving right passes "L" and plays RightCrash. With no lane
        // change only the flag and camera shake apply.
        mIsFaint = true;
        if (mIsLeft)
        {
            if (mSEHEft != null)
            {
                mSEHEft.ActiveCrashEft("R");
            }
            mSEHAni.PlayAni(ESEHAniType.LeftCrash, 1f);
        }
        else if (mIsRight)
        {
            if (mSEHEft != null)
            {
                mSEHEft.ActiveCrashEft("L");
            }
            mSEHAni.PlayAni(ESEHAniType.RightCrash, 1f);
        }
        if (SEHCameraManage.Instance != null)
        {
            SEHCameraManage.Instance.StarCameraShake(CameraShakeType.SpeedUp);
        }
    }

    public bool IsPlayerDie()
    {
        bool mFlag = false;
        if (mESEHAction == ESEHAction.Die)
        {
            mFlag = true;
        }
        return mFlag;
    }

    /// <summary>
    /// Ignored when already dead or without the physics component. Water and Magma skip the
    /// protection checks and first call IsEnoughHp with the current HP. Other hits are absorbed by
    /// a shield, a role shield or invisibility, in that order, before IsEnoughHp(1) decides between
    /// invincibility and death.
    /// </summary>
    public void Die(EDieEventType type = EDieEventType.Normal,float _specialTime = 1)
    {
        if(IsPlayerDie())
        {
            return;
        }

        if(mSEHPhy == null)
        {
            return;
        }

        if(type == EDieEventType.Water || type == EDieEventType.Magma)
        {
            mSEHPhy.IsEnoughHp(mSEHPhy.pHp);
        }
        else
        {
            if(mSEHSki != null)
            {
                if(mSEHSki.pIsShield)
                {
                    mSEHSki.ActiveShield(false);
                    if(SingletonNoMono<RCUILogic>.Instance.GetGamePanel() != null)
                    {
                        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().ShieldReduce();
                    }
                    // Consuming the regular shield also sets a 2-second special time and starts
                    // invincibility; the role shield only starts invincibility.
                    mSEHSki.RecordSpecialTime(2);
                    mSEHSki.ActiveNormalInvincible(true);
                    if(SEHAudioManager.Instance != null)
                    {
                        SEHAudioManager.Instance.PlayAudio("crash_1", false, true, AudioType.Sound);
                    }
                    return;
                }
                else if(mSEHSki.pIsRoleShield)
                {
                    mSEHSki.ActiveRoleShield(false);
                    mSEHSki.ActiveNormalInvincible(true);
                    if(SEHAudioManager.Instance != null)
                    {
                        SEHAudioManager.Instance.PlayAudio("crash_1", false, true, AudioType.Sound);
                    }
                    return;
                }
                else if (mSEHSki.IsInvisibleStatue())
                {
                    return;
                }
            }
        }

        bool mIsBigEnough = mSEHPhy.IsEnoughHp(1);
        RefreshUIHp();
        RCGamePanel gamepPanel = SingletonNoMono<RCUILogic>.Instance.GetGamePanel();
        if (gamepPanel != null)
        {
            gamepPanel.RefreshHpImg(mSEHPhy.pHp);
            gamepPanel.PlayLowerEffect("EUI_Hp");
        }
        if (SEHCameraManage.Instance != null)
        {
            SEHCameraManage.Instance.pSEHCamShake.SetShake(0.5f, 0.7f, 1f);
        }
        // When HP suffices the hit only grants invincibility; otherwise the death type starts and
        // skills are cleared and stopped.
        if (mIsBigEnough)
        {
            if (mSEHSki != null)
            {
                mSEHSki.ActiveNormalInvincible(true);
            }
            return;
        }
        else
        {
            SetDieStatue(type);
            if (mSEHSki != null)
            {
                mSEHSki.ClearSkill();
                mSEHSki.ActiveStop(true);
            }
        }
    }

    /// <summary>
    /// Only a dead runner can revive. SetStatue(Reborn) runs first and resets state, then the body
    /// is placed: at a stored reborn point for Water or Magma, otherwise at the current lane x at
    /// the same height and z.
    /// </summary>
    public void Revive()
    {
        if (IsPlayerDie() == false)
        {
            return;
        }

        SetStatue(ESEHAction.Reborn);
        Vector3 mPlayerPos = mTrans.position;
        if (mEDieEventType == EDieEventType.Water ||
            mEDieEventType == EDieEventType.Magma)
        {
            if (mRebornWaterPos!= null)
            {
                float mMinDis = 1000;
                int mResultID = 0;

                // Picks the point with the nearest z, then the next one when the player is already
                // past it. With points at z 100, 200 and 300: z 230 gives 300, and z 170 gives
                // 200.
                for (int i = 0; i < mRebornWaterPos.Count; i++)
                {
                    if (Mathf.Abs(mRebornWaterPos[i].z - mPlayerPos.z) < mMinDis)
                    {
                        mMinDis = Mathf.Abs(mRebornWaterPos[i].z - mPlayerPos.z);
                        mResultID = i;
                    }
                }

                if (mPlayerPos.z > mRebornWaterPos[mResultID].z)
                {
                    mResultID += 1;
                    if (mResultID >= mRebornWaterPos.Count)
                    {
                        mResultID = mRebornWaterPos.Count - 1;
                    }
                }

                m_fGroundHeight = mRebornWaterPos[mResultID].y;
                mTrans.position = mRebornWaterPos[mResultID];

                // The lane index and lane-change tracker both follow the reborn point's x, so no
                // sideways slide starts after respawn.
                ResetRoadPosID(mRebornWaterPos[mResultID].x);
                m_fLRValue = mRebornWaterPos[mResultID].x;
            }
        }
        else
        {
            m_fLRValue = m_fCurRoadPos[m_iCurRoadPosID];
            mTrans.position = new Vector3(m_fCurRoadPos[m_iCurRoadPosID], mPlayerPos.y, mPlayerPos.z);
        }
        StartCoroutine(DealyResumeStatue());
    }

    /// <summary>
    /// Normal and Fly deaths clear props within 50 units. After 0.1 seconds the death type is
    /// cleared and Run resumes; the chase is then ended, which ActiveChase allows because the
    /// action is no longer Die.
    /// </summary>
    private IEnumerator DealyResumeStatue()
    {
        if (mEDieEventType == EDieEventType.Fly ||
            mEDieEventType == EDieEventType.Normal)
        {
            SceneSectionManager.Instance.ClearAroundProps(mTrans.position, 50);
        }
        yield return new WaitForSeconds(0.1f);
        SetDieStatue(EDieEventType.None);
        SetStatue(ESEHAction.Run);
        PlayCrossFadeRun();
        ActiveChase(false);
    }

    /// <summary>
    /// Copies the given points into the internal list, replacing earlier ones, then calls the
    /// subclass hook.
    /// </summary>
    public void AddRebornList(List<Vector3> _pos)
    {
        mRebornWaterPos.Clear();
        mRebornWaterPos.AddRange(_pos);
        RewriteAddRebornList();
    }

    protected virtual void RewriteAddRebornList()
    {
    }

    /// <summary>
    /// Victory locks the update loops through LockStatue before the victory sequence is created and
    /// skills are cleared.
    /// </summary>
    public void PassGame()
    {
        SetStatue(ESEHAction.Victory);
        MonoSingleton<SEHGameVictoryManager>.Instance.Create();
        if (mSEHSki != null)
        {
            mSEHSki.ClearSkill();
        }
    }

    public void ChangeSpeed(int speed)
    {
        // Adds to the base move speed that every forward-speed formula multiplies by the speed
        // coefficient.
        mCharacterData.fMoveSpeed += speed;
    }

    public void FixSpeed(int speed)
    {
        mCharacterData.fMoveSpeed = speed;
    }

    public virtual void EatCoinEff()
    {
        if (mSEHEft != null)
        {
            mSEHEft.EatCoinEff();
        }
    }

    public void EatBigCoinEff()
    {
        if (mSEHEft != null)
        {
            mSEHEft.EatBigCoinEff();
        }
    }

    //金币磁铁吸收金币
    public void RoleGetRobotCoinEff()
    {
        if (mSEHEft != null)
        {
            mSEHEft.RoleGetRobotCoinEff();
        }
    }

    public void SetRunEftPos(bool isLeft, Vector3 pos)
    {
        if (mSEHEft != null)
        {
            mSEHEft.ActiveRunEftPos(isLeft, pos);
        }
    }

    public void ActiveRunEft(bool isLeft, bool value)
    {
        // Turning a run effect on needs FootLight ground under the runner; turning it off always
        // goes through.
        if (value)
        {
            if (!mIsFootLight)
            {
                return;
            }
        }
        if (mSEHEft != null)
        {
            mSEHEft.ActiveRunEft(isLeft, value);
        }
    }

    public void ActivePetEft()
    {
        StartCoroutine(DealyActivePetEft());
    }

    /// <summary>
    /// After one second, activates the first effect child whose name equals the current pet name.
    /// </summary>
    private IEnumerator DealyActivePetEft()
    {
        yield return new WaitForSeconds(1.0f);

        if (mTransEft != null)
        {
            string eftName = SingletonNoMono<SEHComponent>.Instance.pCurPetName;
            for (int i = 0, Max = mTransEft.childCount; i < Max; i++)
            {
                if (mTransEft.GetChild(i).name.Equals(eftName))
                {
                    mTransEft.GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per fight. SituDontMove pauses a running player, then the boss prefab is loaded,
    /// given its logic component, and placed at x 0 and 100 units ahead.
    /// </summary>
    public void CallBossWar()
    {
        if (m_bIsBossWar)
        {
            return;
        }
        SituDontMove();
        m_bIsBossWar = true;
        m_bossObj = Instantiate(Resources.Load("Prefabs/Boss/Boss1")) as GameObject;
        SEHBossLogic2 bossLogic = m_bossObj.AddComponent<SEHBossLogic2>();
        bossLogic.m_iBossType = 0;
        m_bossObj.transform.position = new Vector3(0, 0.5f, mTrans.position.z + 100.0f);
    }

    /// <summary>
    /// Turns fire mode on and runs any deferred reborn callback once with true.
    /// </summary>
    public void FinishBossWar()
    {
        if (m_bIsBossWar)
        {
            OpenFireModel();
            m_bIsBossWar = false;

            if (mActBothDie != null)
            {
                mActBothDie(true);
                mActBothDie = null;
            }
        }
    }

    private void SetBothDieAct(Action<bool> act)
    {
        mActBothDie = act;
    }

    /// <summary>
    /// Toggles between Run and None: Run stops and pauses skills, which also locks movement through
    /// LockStatue, and None resumes. Any other action is left as is.
    /// </summary>
    public void SituDontMove()
    {
        if (mESEHAction == ESEHAction.Run)
        {
            SetStatue(ESEHAction.None);
            Pause();
        }
        else if (mESEHAction == ESEHAction.None)
        {
            Resume();
            SetStatue(ESEHAction.Run);
        }
    }

    public void ActiveForceGround()
    {
        Vector3 position = mTrans.position;
        // Puts the body 0.1 above the last recorded ground hit.
        position.y = m_fGroundHeight + 0.1f;
        mTrans.position = position;
    }

    public void OpenFireModel()
    {
        if (mSEHAtk != null)
        {
            mSEHAtk.ActiveFireModel(true);
        }
    }

    public void CloseFireModel()
    {
        if (mSEHAtk != null)
        {
            mSEHAtk.ActiveFireModel(false);
        }
    }

    public void OpenMagnetFun()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActiveMagnet(true);
        }
    }

    public void OpenMagnetPropFun()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActivePropMagnet(true);
        }
    }

    public void OpenDoubleCoinFun()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActivePropDoubleCoin(true);
        }
    }

    public void CallSpeedUp()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActiveSpeedUp(true);
        }
    }

    public void OpenShieldFun()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActiveShield(true);
        }
    }

    public void CallRocket()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActiveRocket(true);
        }
    }

    public void OpenAdsorb()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActiveAdsorb(true);
        }
    }


    public void UniqueSkillMode()
    {
        if (mSEHAtk != null)
        {
            mSEHAtk.UniqueSkillMode();
        }
    }

    public void ClearSkill()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ClearSkill();
        }
    }

    public int GetSkill()
    {
        if (mSEHSki != null)
        {
            return mSEHSki.GetSkill();
        }
        return 0;
    }

    #region 追逐
    private bool IsChasing()
    {
        if(SingletonNoMono<SEHGameChaseManager>.Instance.pEChaseType != SEHGameChaseManager.EChaseType.None)
        {
            return true;
        }
        return false;
    }

    public void ActiveChase(bool value)
    {
        // Starting a chase is skipped when one is already active; ending one is skipped while
        // dead.
        if (value)
        {
            if (IsChasing())
            {
                return;
            }
            SingletonNoMono<SEHGameChaseManager>.Instance.Init();
        }
        else
        {
            if (IsPlayerDie())
            {
                return;
            }
            if (IsChasing())
            {
                SingletonNoMono<SEHGameChaseManager>.Instance.SetEnd();
            }
        }
    }
    #endregion

    /// <summary>
    /// Ignored while already on road points. The path whose first point is nearest becomes current,
    /// and its mark and degree give the selected lane and exit yaw. Paths are then grouped by mark
    /// −1, 0 and 1, with points of paths sharing a mark concatenated.
    /// </summary>
    public void SetRoadPoint(List<PointClass> _lstPointClass, int roadType)
    {
        if(mERoadPointType != ERoadPointType.None)
        {
            return;
        }

        Vector3 mPlayerPos = mTrans.position;
        float mMinDis = -1;
        int mMinIndex = 0;
        for (int i = 0; i < _lstPointClass.Count; i++)
        {
            float mDis = Vector3.Distance(_lstPointClass[i].ListV3[0], mPlayerPos);
            if (mMinDis == -1)
            {
                mMinDis = mDis;
            }
            else if (mDis < mMinDis)
            {
                mMinDis = mDis;
                mMinIndex = i;
            }
        }

        mListCurRP.Clear();
        mListRP0.Clear();
        mListRP1.Clear();
        mListRP2.Clear();
        mListCurRP.AddRange(_lstPointClass[mMinIndex].ListV3);
        mRPSelectId = _lstPointClass[mMinIndex].MarkPath;
        mRPEndAngle = _lstPointClass[mMinIndex].MarkDegree;

        for (int i = 0; i < _lstPointClass.Count; i++)
        {
            if (_lstPointClass[i].MarkPath == -1)
            {
                mListRP0.AddRange(_lstPointClass[i].ListV3);
            }
            else if (_lstPointClass[i].MarkPath == 0)
            {
                mListRP1.AddRange(_lstPointClass[i].ListV3);
            }
            else if (_lstPointClass[i].MarkPath == 1)
            {
                mListRP2.AddRange(_lstPointClass[i].ListV3);
            }
        }

        // Road type 0 starts the S mode. Type 1 parents the camera to the player at a fixed offset
        // and starts the C mode. Other values fill the lists but leave the mode at None.
        if (roadType == 0)
        {
            SetRoadPointType(ERoadPointType.SType);
        }
        else if (roadType == 1)
        {
            SEHCameraManage.Instance.pCameraParent.SetParent(mTrans);
            SEHCameraManage.Instance.pCameraParent.localPosition = new Vector3(-1.06f, 4.36f, -7.45f);
            SetRoadPointType(ERoadPointType.CType);
        }
    }

    /// <summary>
    /// A lane change pressed on road points becomes a lane flag here, so SwitchRoadLogic completes
    /// it on normal ground. The camera is restored and the controller re-enabled with the exit yaw;
    /// the camera mode resets after 0.8 seconds.
    /// </summary>
    private void EndRoadPoint()
    {
        if (mRPLRType == 1)
        {
            mIsLeft = true;
        }
        else if (mRPLRType == 2)
        {
            mIsRight = true;
        }

        SEHCameraManage.Instance.pCameraParent.SetParent(SEHCameraManage.Instance.transform);
        SetRoadPointType(ERoadPointType.None);
        StartCoroutine(DealyEndRoadPoint());
        SEHCameraManage.Instance.ResetFOV();
        SEHCameraManage.Instance.ResetCameraMove(3.0f);
    }

    private IEnumerator DealyEndRoadPoint()
    {
        yield return new WaitForSeconds(0.8f);
        SEHCameraManage.Instance.pSmoothFollow.SetCamStatue(ESmoothFollow.None);
    }

    /// <summary>
    /// The direction is stored even when the press is out of range. A selection pushed past −1 or 1
    /// is clamped back and the current list kept; otherwise the matching path list replaces it.
    /// </summary>
    private void RoadPointLRMove(int type)
    {
        mRPLRType = type;
        if (mRPSelectId < -1)
        {
            mRPSelectId = -1;
            return;
        }
        if (mRPSelectId > 1)
        {
            mRPSelectId = 1;
            return;
        }
        mListCurRP.Clear();
        switch (mRPSelectId)
        {
            case -1:
                mListCurRP.AddRange(mListRP0);
                break;
            case 0:
                mListCurRP.AddRange(mListRP1);
                break;
            case 1:
                mListCurRP.AddRange(mListRP2);
                break;
        }
    }

    /// <summary>
    /// Targets the point after the nearest one, so the body does not turn back toward a point it is
    /// passing; an empty list gives index 0.
    /// </summary>
    private void CheckMinRoadPoint()
    {
        int mIndex = -1;
        float mDis = 0;
        for (int i = 0; i < mListCurRP.Count; i++)
        {
            float curDis = Vector3.Distance(mListCurRP[i], this.transform.position);
            if (mIndex == -1)
            {
                mDis = curDis;
                mIndex = i;
            }
            else
            {
                if (curDis < mDis)
                {
                    mDis = curDis;
                    mIndex = i;
                }
            }
        }
        mRPIndex = mIndex;
        mRPIndex++;
    }

    private void GamePanelDropWaterEft()
    {
        StartCoroutine(DealyGamePanelWaterEft());
    }

    private IEnumerator DealyGamePanelWaterEft()
    {
        yield return new WaitForSeconds(1.5f);
        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().PlayEffectUI("EUI_00_05", string.Empty);
    }

    private void DisplayRebornPanel(float dealyTime = 0)
    {
        StartCoroutine(DealyRebornPanel(dealyTime));
    }

    /// <summary>
    /// If the boss is already destroyed or dead when the delay ends, the panel is deferred through
    /// a callback that FinishBossWar runs, reopening it after 1.5 seconds. Otherwise the HP warning
    /// effect is hidden and the reborn page is shown.
    /// </summary>
    private IEnumerator DealyRebornPanel(float time)
    {
        yield return new WaitForSeconds(time);
        if (m_bossObj != null)
        {
            SEHBossLogic2 bossLogic = m_bossObj.GetComponent<SEHBossLogic2>();
            if (bossLogic != null)
            {
                if (bossLogic.pBossStatus == SEHBossLogic2.BossStatus.Destory ||
                   bossLogic.pBossStatus == SEHBossLogic2.BossStatus.Die)
                {
                    SetBothDieAct((bool flag) =>
                    {
                        DisplayRebornPanel(1.5f);
                    });
                    yield break;
                }
            }
        }

        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().HideLowerEffect("EUI_Hp");
        RCRebornPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRebornPanel>();
        if (panel != null)
        {
            panel.Show();
        }
    }

    /// <summary>
    /// 道具功能是否已经开启
    /// </summary>
    /// <returns></returns>
    public bool IsUsePropFun()
    {
        // True whenever the skill component reports a prop skill order other than None.
        bool result = false;
        if(mSEHSki != null)
        {
            if(mSEHSki.GetEPSO() != SEHCharacterSki.EPropSkiOrder.None)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 获取当前道具名称
    /// </summary>
    /// <returns></returns>
    public string GetCurPropName()
    {
        // Maps each prop skill order to a fixed name key; any other order, or no skill component,
        // gives an empty string.
        string result = string.Empty;
        if(mSEHSki != null)
        {
            switch(mSEHSki.GetEPSO())
            {
                case SEHCharacterSki.EPropSkiOrder.Magent:
                    result = "T_13";
                    break;

                case SEHCharacterSki.EPropSkiOrder.Rocket:
                    result = "T_5";
                    break;
                case SEHCharacterSki.EPropSkiOrder.Shield:
                    result = "T_14";
                    break;
                case SEHCharacterSki.EPropSkiOrder.DoubleCoin:
                    result = "T_11";
                    break;
            }
        }
        return result;
    }

    #region UI显示内容

    /// <summary>
    /// 吸住计时器
    /// </summary>
    public float pAdsorbTimer
    {
        // UI read-outs that fall back to 0 without the skill component.
        get
        {
            if (mSEHSki != null)
            {
                return mSEHSki.pAdsorbTimer;
            }
            return 0;
        }
    }

    /// <summary>
    /// 角色技能计时
    /// </summary>
    public float pCurTimeRoleSkill
    {
        get
        {
            if (mSEHSki != null)
            {
                return mSEHSki.pCurTimeRoleSkill;
            }
            return 0;
        }
        set
        {
            if (mSEHSki != null)
            {
                mSEHSki.pCurTimeRoleSkill = value;
            }
        }
    }

    public float pTimerLeftPercent
    {
        get
        {
            if (mSEHSki != null)
            {
                return mSEHSki.pTimerLeftPercent();
            }
            return 0;
        }
    }

    /// <summary>
    /// 角色特殊恢复时间
    /// </summary>
    public float pSpecialLeft
    {
        get
        {
            if (mSEHSki != null)
            {
                return mSEHSki.pSpecialLeft;
            }
            return 0;
        }
    }

    #endregion

    #region 玩家控制
    /// <summary>
    /// Pause and Resume only stop or restart the skill component; movement is controlled through
    /// the action state.
    /// </summary>
    public void Pause()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActiveStop(true);
        }
    }

    public void Resume()
    {
        if (mSEHSki != null)
        {
            mSEHSki.ActiveStop(false);
        }
    }

    public void ResumeRoleHP()
    {
        if(mSEHPhy != null)
        {
            // Adds the full total HP, bringing HP back to full as long as PlusHp caps at the
            // total.
            mSEHPhy.PlusHp(mSEHPhy.pTotalHp);
            SingletonNoMono<RCUILogic>.Instance.GetGamePanel().RefreshHpImg(mSEHPhy.pHp);
        }
    }

    public void AddRoleHP()
    {
        if (mSEHPhy != null)
        {
            mSEHPhy.PlusHp(1);
            SingletonNoMono<RCUILogic>.Instance.GetGamePanel().RefreshHpImg(mSEHPhy.pHp);
        }
    }

    /// <summary>
    /// Unlike the two methods above, this checks that the game panel exists before refreshing it.
    /// </summary>
    private void RefreshUIHp()
    {
        if (mSEHPhy != null)
        {
            RCGamePanel mPanel = SingletonNoMono<RCUILogic>.Instance.GetGamePanel();
            if (mPanel != null)
            {
                mPanel.RefreshHpImg(mSEHPhy.pHp);
            }
        }
    }

    /// <summary>
    /// 处于吸附状态
    /// </summary>
    /// <returns></returns>
    public bool GetMagnetStatue()
    {
        bool result = false;
        if (mSEHSki != null)
        {
            // True for any of the prop magnet, the role magnet or adsorb.
            if (mSEHSki.pIsPropMagnet || mSEHSki.pIsRoleMagnet || mSEHSki.pIsAdsorb)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 是否处于双倍金币状态
    /// </summary>
    public bool pIsDoubleCoin
    {
        get
        {
            if (mSEHSki != null)
            {
                return mSEHSki.pIsDoubleCoin();
            }
            return false;
        }
    }

    public bool IsParagliding()
    {
        if (mSEHSki != null)
        {
            return mSEHSki.IsParagliding();
        }
        return false;
    }

    public int pParaglidingCount
    {
        get
        {
            if (mSEHSki != null)
            {
                return mSEHSki.pParaglidingCount;
            }
            return 0;
        }
    }

    public int pParaglidingTotalCount
    {
        get
        {
            if (mSEHSki != null)
            {
                return mSEHSki.pParaglidingTotalCount;
            }
            return 0;
        }
    }

    public void ResetParaglidingInfo()
    {
        if(mSEHSki != null)
        {
            mSEHSki.ResetParaglidingInfo();
        }
    }

    public bool GetRunRoleSkill()
    {
        if(mSEHSki != null)
        {
            return mSEHSki.GetRunRoleSkill();
        }
        return false;
    }

    public void RunRoleSkill()
    {
        if(mSEHSki != null)
        {
            mSEHSki.RunRoleSkill();
        }
    }
    #endregion

    /// <summary>
    /// Resets the environment and forces any chase to quit.
    /// </summary>
    public void NotifyRecycle()
    {
        MonoSingleton<SEHEnviromentLogic>.Instance.SetEnviroment(-1);
        SingletonNoMono<SEHGameChaseManager>.Instance.ForceQuit();
    }

    void OnDisable()
    {
        // Stopping coroutines also cancels pending reborn panels, resume steps and delayed
        // effects, and the boss instance is destroyed with the runner.
        StopAllCoroutines();
        CancelInvoke();
        if (m_bossObj != null)
        {
            Destroy(m_bossObj);
            m_bossObj = null;
        }
    }
}
