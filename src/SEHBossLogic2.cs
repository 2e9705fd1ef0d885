/*
 * Runs a boss encounter as a state machine stepped from FixedUpdate: an intro camera shot, a short
 * wait, then Fire and Move alternate until health runs out, followed by a death sequence and
 * self-removal. Start picks an attack script: the guide script until the player has finished the
 * boss guide, otherwise one of three random ones. SetAtkData parses that script into three
 * parallel lists indexed by iAtkDataCount. An attack begins once the player's summed speed passes
 * its entry's distance, and after a wind-up it spawns pooled projectiles or minions in one of
 * three lanes. SubHp lowers health from outside and leads to Die; every state change goes through
 * SetBossStatus, which resets the status timer and does the new state's setup.
 */
using System.Collections.Generic;
using UnityEngine;
using SEH_NOAH;

/// <summary>
/// Boss逻辑：出场、攻击、移动与死亡
/// </summary>
public class SEHBossLogic2 : MonoBehaviour
{
    /// <summary>
    /// Lane offset along x used when the player's selected road position is 0; m_fPosX2 is used for
    /// any other value. Lane 0 sits at -offset, lane 1 at 0 and lane 2 at +offset from the
    /// reference point.
    /// </summary>
    private float m_fPosX = 4.8f;
    private float m_fPosX2 = 3.3f;
    int m_iHp = 0;
    int m_iMaxHp = 100;
    /// <summary>
    /// Base forward speed; MoveLogic multiplies it by 0.02, so at normal pace the boss advances 0.5
    /// units per call.
    /// </summary>
    float m_fSpeed = 25.0f;
    /// <summary>
    /// Wind-up in seconds between an attack's animation trigger and its spawn, summed from
    /// Time.deltaTime on each fixed step.
    /// </summary>
    float m_fDelayFireTime = 0.5f;

    Vector3 m_initPos;

    public int m_iBossType = 0;
    float m_fHeight = 15.0f;

    /// <summary>
    /// Seconds spent in the current state, zeroed by every SetBossStatus call; Wait reads it
    /// against 2 s and Die against 3 s and 7 s.
    /// </summary>
    float m_fStatusTime = 0;

    //移动
    string[] m_strAryMoveType = { };
    /// <summary>
    /// Move script, one waypoint per entry as delay|duration|x|y|z for the model's local position.
    /// The first entry moves the model to z -40 over 1.5 s with no delay; the second waits 1.5 s,
    /// then brings it back to the origin over 1.5 s.
    /// </summary>
    string[] m_strAryMoveType1 = { "0|1.5|0|0|-40", "1.5|1.5|0|0|0" };

    /// <summary>
    /// Parallel lists rebuilt from the move script in SetBossStatus(Move) and read together through
    /// m_iIndex.
    /// </summary>
    List<float> m_lstMoveDelayTime = new List<float>();
    List<float> m_lstMoveNeedTime = new List<float>();
    List<Vector3> m_lstMovePos = new List<Vector3>();

    /// <summary>
    /// Stays None until Start sets Show; FixedUpdate dispatches on this value.
    /// </summary>
    BossStatus m_BossStatus = BossStatus.None;
    /// <summary>
    /// Sub-state of Move: Delay waits out the entry's delay, Move steps toward the waypoint, and
    /// Next advances to the following entry.
    /// </summary>
    BossMoveStatus m_bossMoveStatus = BossMoveStatus.Delay;

    public string[] m_atkData = { };//发射距离|子弹种类|发射轨道
    /// <summary>
    /// Attack scripts chosen at random by SetRandAtkData. m_fFireDis is reset after every attack,
    /// so each first field is the distance since the previous attack, not a running total along the
    /// script.
    /// </summary>
    public string[] m_atkData1 = {"20|1|0",
    "50|1|0",
     "50|1|0",
    "60|3|0",
    "60|3|1",
    "60|3|2",
    "60|0|1",
    "60|0|2",
    "80|1|1",
    "80|1|1",
    "80|4|0",
    "80|1|0",
    "80|1|1",
    "100|2|6"
    };
    public string[] m_atkData2 = {"20|1|0",
    "40|1|1",
    "40|1|1",
    "50|0|0",
    "60|1|0",
    "60|4|1",
    "70|1|1",
    "70|0|0",
    "70|0|1",
    "80|1|0",
    "80|3|2",
    "85|3|1"
    };
    public string[] m_atkData3 = {"20|1|1",
    "40|1|4",
    "60|1|0",
    "65|0|0",
    "70|0|0",
    "70|4|1",
    "80|0|1",
    "80|0|0",
    "80|0|2"
    };
    public string[] m_atkData4 = { "20|1|3",
    "30|1|2",
    "40|1|0",
    "50|4|1",
    "60|1|1",
    "70|0|2",
    "70|0|1",
    "70|0|0",
    "80|4|1"
    };
    public string[] m_atkData5 = {"20|1|5",
    "30|1|1",
    "30|1|1",
    "45|1|0",
    "50|4|1",
    "60|1|1",
    "60|0|2",
    "60|0|1",
    "70|3|1",
    "70|0|0"
    };
    //不同的子弹类型
    public List<int> m_lstBulletTypes = new List<int>();

    //子弹发射距离
    public List<float> m_lstFireDis = new List<float>();
    //发射轨道
    public List<int> m_lstFireRoad = new List<int>();

    /// <summary>
    /// Pool shared by missiles, shockwaves and thunder, told apart by the GameObject name given at
    /// creation; an inactive entry with the matching name is reused before a new one is
    /// instantiated.
    /// </summary>
    List<GameObject> m_lstBulletObject = new List<GameObject>();//不同的子弹

    /// <summary>
    /// Prefabs loaded once in Start and instantiated by the Create methods when their pool has no
    /// free entry.
    /// </summary>
    Object bossFireObj;
    Object bossShockWaveObj1;
    Object bossShockWaveObj2;
    Object bossSonObj;
    Object bossBossThunder;
    /// <summary>
    /// Separate pool for minions; any inactive entry is reused, because all of them come from one
    /// prefab.
    /// </summary>
    List<GameObject> m_lstBossSonObj = new List<GameObject>();
    /// <summary>
    /// Set in Start when the guide script is chosen and cleared when that script runs out and a
    /// random one replaces it.
    /// </summary>
    bool m_bIsGuideBoss = false;//是否是引导boss
    /// <summary>
    /// Script used until the player has finished the boss guide; after its last entry, play moves
    /// on to a random script.
    /// </summary>
    public string[] m_guideAtkData = {"30|0|0",
    "35|0|1",
    "40|1|0",
    "60|3|5",
    "80|3|1",
    "90|4|1",
    "100|3|1",
    "110|0|1",
    "110|0|0",
    "120|1|1",
    "120|4|1"
    };
    /// <summary>
    /// Index into the three parsed attack lists; it advances only when no wind-up is pending.
    /// </summary>
    int iAtkDataCount = 0;//子弹发射到第几个
    /// <summary>
    /// Sum of the player's current speed over fixed steps since the last attack, compared with
    /// m_lstFireDis[iAtkDataCount].
    /// </summary>
    float m_fFireDis = 0;
    /// <summary>
    /// Wind-up timer. A value of 0 means no attack is winding up, and that is also the condition
    /// for moving to the next entry.
    /// </summary>
    float m_fFireTime = 0;
    /// <summary>
    /// Copied from the player on every fixed step before any attack spawns, so lane offsets follow
    /// the player's current setting.
    /// </summary>
    int m_iSelectRoadPos = 0;

    /// <summary>
    /// First child of the boss. The Move state shifts its local position and Die hides it, while
    /// the root keeps moving forward.
    /// </summary>
    GameObject m_bossModel;
    Animator m_animator;
    GameObject m_bossDieCameraObj;
    GameObject m_bossDieEff;

    //移动
    Vector3 m_movePosDir = Vector3.zero;
    float m_fMovePosSpeed = 0;//移动速度

    /// <summary>
    /// Current entry in the move lists.
    /// </summary>
    int m_iIndex = 0;//数据的索引
    /// <summary>
    /// Seconds since the current move entry started, compared against that entry's delay.
    /// </summary>
    float m_fMoveTime = 0;

    // Boss镜头动画
    private Animator mAniBossCam = null;
    /// <summary>
    /// The main camera parent's local pose, recorded in Start before the intro shot, so the camera
    /// can be eased back to it when the shot ends.
    /// </summary>
    private Vector3 mPosRecord = Vector3.zero;
    private Vector3 mAngleRecord = Vector3.zero;
    private Transform mTransBossCam = null;

    /// <summary>
    /// One instance is reused for every health update sent to the UI.
    /// </summary>
    BloodBase mBossBlood = new BloodBase();

    /// <summary>
    /// Counts hits landed while health is 30 or less under the guided damage rules; only the first
    /// such hit calls BossFinalKill.
    /// </summary>
    int mGuideHit = 0;

    public BossStatus pBossStatus
    {
        get { return this.m_BossStatus; }
    }

    /// <summary>
    /// Pooled projectiles and minions are instantiated without a parent, so destroying the boss
    /// would leave them in the scene; they are destroyed here. The null checks skip entries that
    /// were already destroyed elsewhere.
    /// </summary>
    void OnDestroy()
    {
        for (int iBullet = 0; iBullet < this.m_lstBulletObject.Count; iBullet++)
        {
            if (m_lstBulletObject[iBullet] != null)
            {
                Destroy(m_lstBulletObject[iBullet]);
            }
        }
        m_lstBulletObject.Clear();

        for (int iSon = 0; iSon < this.m_lstBossSonObj.Count; iSon++)
        {
            if (m_lstBossSonObj[iSon] != null)
            {
                Destroy(m_lstBossSonObj[iSon]);
            }
        }
        m_lstBossSonObj.Clear();
    }
    
    /// <summary>
    /// Order matters: the attack script is set before the first Fire step reads it, and the camera
    /// parent pose is recorded before the main camera is switched off and SetBossStatus(Show)
    /// starts the intro.
    /// </summary>
    void Start()
    {
        if (RCPlayerData.Instance.pIsFinishBossGuide)
        {
            SetRandAtkData();
            m_bIsGuideBoss = false;
        }
        else
        {
            SetAtkData(m_guideAtkData);
            m_bIsGuideBoss = true;
        }
		SingletonNoMono<RCUILogic>.Instance.DisplayBossHpAni();

        // Both the animator and m_bossModel come from child 0, so the model must stay the first
        // child.
        m_animator = transform.GetChild(0).GetComponent<Animator>();
        m_iHp = m_iMaxHp;

        bossFireObj = Resources.Load("Prefabs/Boss/BossFire");
        bossShockWaveObj1 = Resources.Load("Prefabs/Boss/BossShockWave1");
        bossShockWaveObj2 = Resources.Load("Prefabs/Boss/BossShockWave2");
        bossSonObj = Resources.Load("Prefabs/Boss/BossSon101");
        bossBossThunder = Resources.Load("Prefabs/Boss/BossThunder");

        // 死亡后特效
        m_bossDieEff = this.transform.Find("EScene_01_036").gameObject;
        // Kept hidden until SetBossStatus(Die) turns it on.
        m_bossDieEff.SetActive(false);

        // 默认状态
        m_bossModel = transform.GetChild(0).gameObject;

        // 音效
        SEHAudioManager.Instance.PlayAudio("boss_1", false, true, AudioType.Sound);

        // Boss镜头动画
        mAniBossCam     = this.transform.FindChild("BossCam").GetComponent<Animator>();
        // The world pose of this camera at the end of the intro animation becomes the main
        // camera's starting pose.
        mTransBossCam   = this.transform.FindChild("BossCam/Camera");
        mPosRecord      = SEHCameraManage.Instance.pCameraParent.localPosition;
        mAngleRecord    = SEHCameraManage.Instance.pCameraParent.localEulerAngles;

        // The main camera stays off while the boss camera animator plays the intro.
        SEHCameraManage.Instance.pCamera.enabled = false;

        SetBossStatus(BossStatus.Show);
    }

    /// <summary>
    /// Pressing N forces the death sequence through the normal state change.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            SetBossStatus(BossStatus.Die);
        }
    }

    /// <summary>
    /// Nothing advances while there is no player or the player is dead, including status timers,
    /// wind-ups and moves.
    /// </summary>
    void FixedUpdate()
    {
        UserCtl player = SEHCharacterManager.Instance.pPlayer;
        if (player == null)
        {
            return;
        }
        if (player.IsPlayerDie())
        {
            return;
        }

        m_iSelectRoadPos = player.pSelectRoadPos;

        switch (m_BossStatus)
        {
            case BossStatus.Show:
                // Boss镜头动画

                AnimatorStateInfo curInfo = mAniBossCam.GetCurrentAnimatorStateInfo(0);

                // Waits until the intro clip is almost finished. The main camera then takes the
                // boss camera's pose and eases back over 3 seconds to the pose recorded in Start,
                // which avoids a visible cut.
                if (curInfo.IsName("BossCam") && (curInfo.normalizedTime >= 0.995f) )
                {
                    SEHCameraManage.Instance.pCamera.enabled = true;

                    if (null != mTransBossCam)
                    {
                        SEHCameraManage.Instance.pCameraParent.position = mTransBossCam.position;
                        SEHCameraManage.Instance.pCameraParent.rotation = mTransBossCam.rotation;
                        SEHCameraManage.Instance.StartCameraMove( true, mPosRecord, true, mAngleRecord, 3.0f );
                    }

                    SetBossStatus(BossStatus.Wait);
                }

                // The boss keeps pace with the player during the intro as well.
                MoveLogic();
                break;
            case BossStatus.Wait:
                // Both flags are cleared again on every Wait step.
                SEHGameData.Instance.BossShow = false;
                SEHGameData.Instance.BossDie = false;
                m_fStatusTime += Time.deltaTime;
                // After 2 s of Wait, attacks begin and the player gets SituDontMove.
                if (m_fStatusTime > 2.0f)
                {
                    SetBossStatus(BossStatus.Fire);
                    player.SituDontMove();
                }
                break;
            case BossStatus.Fire:
                MoveLogic();
                // The speed is added once per fixed step, so the threshold is in summed speed, not
                // seconds. Example: at a constant speed of 0.5, an entry of 20 is passed after 41
                // steps (20.5 > 20).
                m_fFireDis += player.GetPlayerCurSpeed();
                // Once the threshold is passed, the same entry is handled on every step until its
                // wind-up completes.
                if (m_fFireDis > m_lstFireDis[iAtkDataCount])
                {
                    switch (m_lstBulletTypes[iAtkDataCount])
                    {
                        case 0:
                            // The trigger fires only on the first step of the wind-up; road values
                            // 3 to 5 play the animation but spawn nothing.
                            if (m_fFireTime == 0)
                            {
                                m_animator.SetTrigger("Atk1Trigger");
                            }
                            m_fFireTime += Time.deltaTime;
                            if (m_fFireTime >= m_fDelayFireTime)
                            {
                                switch (m_lstFireRoad[iAtkDataCount])
                                {
                                    case 0:
                                        CreateBullet(0);
                                        break;
                                    case 1:
                                        CreateBullet(1);
                                        break;
                                    case 2:
                                        CreateBullet(2);
                                        break;
                                    case 3:
                                        break;
                                    case 4:
                                        break;
                                    case 5:
                                        break;
                                }
                                m_fFireTime = 0;
                            }
                            break;
                        case 1:
                            if (m_fFireTime == 0)
                            {
                                m_animator.SetTrigger("Atk2Trigger");
                            }
                            m_fFireTime += Time.deltaTime;
                            if (m_fFireTime >= m_fDelayFireTime)
                            {
                                // Road 0 sends the centred shockwave; any other road sends one in
                                // a random lane.
                                if (m_lstFireRoad[iAtkDataCount] == 0)
                                {
                                    CreateShockWave(true);
                                }
                                else
                                {
                                    CreateShockWave(false);
                                }
                                m_fFireTime = 0;
                            }
                            break;
                        case 2:
                            if (m_fFireTime == 0)
                            {
                                m_animator.SetTrigger("Hit2Trigger");
                            }
                            m_fFireTime += Time.deltaTime;
                            if (m_fFireTime >= m_fDelayFireTime)
                            {
                                // Roads 3 to 6 spawn in several lanes: 3 covers lanes 0 and 1, 4
                                // covers 1 and 2, 5 covers 0 and 2, and 6 covers all three.
                                switch (m_lstFireRoad[iAtkDataCount])
                                {
                                    case 0:
                                        CreateBossSon(0);
                                        break;
                                    case 1:
                                        CreateBossSon(1);
                                        break;
                                    case 2:
                                        CreateBossSon(2);
                                        break;
                                    case 3:
                                        CreateBossSon(0);
                                        CreateBossSon(1);
                                        break;
                                    case 4:
                                        CreateBossSon(1);
                                        CreateBossSon(2);
                                        break;
                                    case 5:
                                        CreateBossSon(0);
                                        CreateBossSon(2);
                                        break;
                                    case 6:
                                        CreateBossSon(0);
                                        CreateBossSon(1);
                                        CreateBossSon(2);
                                        break;
                                }
                                m_fFireTime = 0;
                            }
                            break;
                        case 3:
                            if (m_fFireTime == 0)
                            {
                                m_animator.SetTrigger("Atk2Trigger");
                            }
                            m_fFireTime += Time.deltaTime;
                            if (m_fFireTime >= m_fDelayFireTime)
                            {
                                // Uses the same road encoding as the minion case above.
                                switch (m_lstFireRoad[iAtkDataCount])
                                {
                                    case 0:
                                        CreateThunder(0);
                                        break;
                                    case 1:
                                        CreateThunder(1);
                                        break;
                                    case 2:
                                        CreateThunder(2);
                                        break;
                                    case 3:
                                        CreateThunder(0);
                                        CreateThunder(1);
                                        break;
                                    case 4:
                                        CreateThunder(1);
                                        CreateThunder(2);
                                        break;
                                    case 5:
                                        CreateThunder(0);
                                        CreateThunder(2);
                                        break;
                                    case 6:
                                        CreateThunder(0);
                                        CreateThunder(1);
                                        CreateThunder(2);
                                        break;
                                }
                                m_fFireTime = 0;
                            }
                            break;
                        case 4:
                            // A move has no wind-up, so m_fFireTime stays 0 and the script
                            // advances at once; Fire resumes when the move script ends.
                            SetBossStatus(BossStatus.Move);
                            break;
                        // Guide entries spawn a guide trigger and advance at once, without a
                        // wind-up.
                        case 1001://GUIDE
                            CreateGuideTrigger(0);
                            break;
                        case 1002://GUIDE
                            CreateGuideTrigger(1);
                            break;
                        case 1003://GUIDE
                            CreateGuideTrigger(2);
                            break;
                    }
                    // Advances only when no wind-up is pending; an attack that has just spawned
                    // has reset the timer to 0.
                    if (m_fFireTime == 0)
                    {
                        m_fFireDis = 0;
                        iAtkDataCount++;
                        // After the last entry the index restarts at 0 with a newly chosen random
                        // script, which also ends the guide script.
                        if (iAtkDataCount >= m_lstFireDis.Count)
                        {
                            iAtkDataCount = 0;
                            SetRandAtkData();
                            if (m_bIsGuideBoss)
                            {
                                m_bIsGuideBoss = false;
                            }
                        }
                    }
                    
                }
                break;
            case BossStatus.Move:
                // The root keeps moving forward while the model runs its move script.
                MoveLogic();
                
                m_fMoveTime += Time.deltaTime;

                switch (m_bossMoveStatus)
                {
                    case BossMoveStatus.Delay:
                        if (m_fMoveTime >= m_lstMoveDelayTime[m_iIndex])
                        {
                            // Turns the entry's duration into a fraction of the gap covered per
                            // step. Example: the first entry goes from local (0,0,0) to (0,0,-40)
                            // with duration 1.5, which gives 0.02/1.5 of the gap, a step of
                            // (0,0,-0.533), and arrival after 75 steps.
                            float speed = (1.0f / m_lstMoveNeedTime[m_iIndex]) * 0.02f;

                            Vector3 posDirSub = m_lstMovePos[m_iIndex] - m_bossModel.transform.localPosition;
                            // When both points are at the origin there is nothing to cover, so the
                            // step is zero.
                            if (Vector3.Distance(m_lstMovePos[m_iIndex], Vector3.zero) == 0 && Vector3.Distance(m_bossModel.transform.localPosition, Vector3.zero) == 0)
                            {
                                m_movePosDir = Vector3.zero;
                            }
                            else
                            {
                                m_movePosDir = posDirSub * speed;
                            }

                            m_bossMoveStatus = BossMoveStatus.Move;
                        }
                        break;
                    case BossMoveStatus.Move:
                        Vector3 curPos = m_bossModel.transform.localPosition;
                        m_bossModel.transform.localPosition = new Vector3(curPos.x + m_movePosDir.x, curPos.y + m_movePosDir.y, curPos.z + m_movePosDir.z);

                        // The 0.05 tolerance absorbs float error, and the position is then snapped
                        // exactly onto the waypoint.
                        if (Vector3.Distance(m_bossModel.transform.localPosition, m_lstMovePos[m_iIndex]) <= 0.05f)
                        {
                            m_bossModel.transform.localPosition = m_lstMovePos[m_iIndex];
                            m_bossMoveStatus = BossMoveStatus.Next;
                        }
                        break;
                    case BossMoveStatus.Next:
                        // Reaching the end returns to Fire. The index stays past the end until the
                        // next SetBossStatus(Move) resets it.
                        m_iIndex++;
                        if (m_iIndex >= m_lstMovePos.Count)
                        {
                            SetBossStatus(BossStatus.Fire);
                        }
                        
                        m_fMoveTime = 0;
                        m_bossMoveStatus = BossMoveStatus.Delay;
                        break;
                }
                break;
            case BossStatus.Die:
                // Death timeline: at 3 s the model is hidden and the death camera's wave starts,
                // guarded by activeSelf so this runs once; at 7 s the boss moves to Destory.
                m_fStatusTime += Time.deltaTime;
                if (m_fStatusTime >= 3.0f)
                {
                    if (m_bossModel.activeSelf)
                    {
                        m_bossModel.SetActive(false);
                        if (m_bossDieCameraObj != null)
                        {
                            m_bossDieCameraObj.GetComponent<CameraWave>().ActiveCameraWave();
                        }
                        
                    }
                }
                if (m_fStatusTime >= 7.0f)
                {
                    SetBossStatus(BossStatus.Destory);
                }
                break;
            case BossStatus.Destory:
                break;
        }
    }

    /// <summary>
    /// Every state change goes through here. It always zeroes m_fStatusTime and then runs the setup
    /// for the new state; Fire and Wait need no setup.
    /// </summary>
    public void SetBossStatus(BossStatus _status)
    { 
        m_BossStatus = _status;
        m_fStatusTime = 0;
        switch (m_BossStatus)
        {
            case BossStatus.Show:
                SEHGameData.Instance.BossShow = true;
                break;
            case BossStatus.Fire:
                break;
            case BossStatus.Die:
                // Hands the view to a separately instantiated death camera placed 25.6 units
                // behind the boss in z, and freezes and shields the player for the sequence.
                SEHGameData.Instance.BossShow = true;
                m_animator.SetTrigger("DieTrigger");
                SEHCharacterManager.Instance.pPlayer.SituDontMove();
                SEHCharacterManager.Instance.pPlayer.OpenShieldFun();
                SEHCameraManage.Instance.pCamera.enabled = false;
                m_bossDieCameraObj = Instantiate(Resources.Load("Prefabs/Boss/BossDieCamera")) as GameObject;
                m_bossDieCameraObj.transform.position = new Vector3(-0.4f, 18.2f, transform.position.z - 25.6f);
                m_bossDieCameraObj.transform.eulerAngles = new Vector3(14.3f, 0, 0);
                m_bossDieCameraObj.GetComponent<SEHBossDieCamera>().SetBossObj(this);

                // 死亡特效
                m_bossDieEff.SetActive(true);
                
                // 播放死亡音效
                SEHAudioManager.Instance.PlayAudio("boss_lose", false, true, AudioType.Sound);
                // Set and saved on death. While it is false, SubHp applies the guided damage
                // rules.
                RCPlayerData.Instance.pIsFirstEndless = true;
                RCPlayerData.Instance.Save();
                break;
            case BossStatus.Destory:
                SEHGameData.Instance.BossShow = false;
                SEHGameData.Instance.BossDie = true;
                // Unity defers Destroy until the end of the frame, so the following lines still
                // run with this object intact; OnDestroy then clears the pools.
                Destroy(m_bossDieCameraObj);
                SEHCameraManage.Instance.pCamera.enabled = true;
                Destroy(gameObject);
                SEHCharacterManager.Instance.pPlayer.SituDontMove();
                SEHCharacterManager.Instance.pPlayer.FinishBossWar();
                // Coins spawn at the boss position, which is still valid here because destruction
                // is deferred.
                CreateDieCoin();
                RoadCalManager.Instance.SetFinishPoint();

				SingletonNoMono<RCUILogic>.Instance.DisplayBaseInfoUI();
                break;

            case BossStatus.Move:

                // Each time Move is entered, the move lists are rebuilt from the fixed move script
                // and play restarts at the first entry.
                m_fMoveTime = 0;
                m_strAryMoveType = m_strAryMoveType1;

                m_lstMoveDelayTime.Clear();
                m_lstMoveNeedTime.Clear();
                m_lstMovePos.Clear();

                for (int iMove = 0; iMove < m_strAryMoveType.Length; iMove++)
                {
                    string[] synkeyAry;
                    synkeyAry = m_strAryMoveType[iMove].Split('|');

                    // Parsed with the invariant culture so that decimals such as 1.5 read the same
                    // under any locale.
                    m_lstMoveDelayTime.Add(float.Parse(synkeyAry[0], System.Globalization.CultureInfo.InvariantCulture));
                    m_lstMoveNeedTime.Add(float.Parse(synkeyAry[1], System.Globalization.CultureInfo.InvariantCulture));

                    Vector3 movePos = new Vector3(float.Parse(synkeyAry[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(synkeyAry[3], System.Globalization.CultureInfo.InvariantCulture), float.Parse(synkeyAry[4], System.Globalization.CultureInfo.InvariantCulture));
                    m_lstMovePos.Add(movePos);
                }

                m_iIndex = 0;
                m_bossMoveStatus = BossMoveStatus.Delay;
                break;
        }
    }

    /// <summary>
    /// Until the first boss has been beaten, every hit deals 100/8 = 12 by integer division. Trace:
    /// 100, 88, 76, 64, 52, 40, 28; at 28 the 30 threshold applies, after which ordinary hits deal
    /// 0 and only a hit with isFinalKill removes the remaining 28.
    /// </summary>
    public void SubHp(int _sub, bool isFinalKill = false)
    {
        if (!RCPlayerData.Instance.pIsFirstEndless)
        {
            _sub = m_iMaxHp / 8;
            // Health is checked before subtracting, so an ordinary hit can take it as low as 19
            // (31 - 12) before the threshold stops further damage.
            if (m_iHp <= 30)
            {
                ++mGuideHit;
                // Only the first hit in this range notifies the guide manager.
                if (mGuideHit == 1)
                {
                    SingletonNoMono<RCGuideManager>.Instance.BossFinalKill();
                }
                if (!isFinalKill)
                {
                   _sub = 0;
                }
                else
                {
                    _sub = m_iHp;
                }
            }
        }
        // Hits on a dead boss are ignored, so this path enters Die only once; health may go
        // negative on the killing hit.
        if (m_iHp > 0)
        {
            m_iHp -= _sub;
            DisplayBossBloodUI(m_iHp, m_iMaxHp);
            if (m_iHp <= 0)
            {
                SetBossStatus(BossStatus.Die);
            }
        }
    }
    /// <summary>
    /// Deals damage equal to the remaining health.
    /// </summary>
    void TestSubHp()
    {
        SubHp(m_iHp);
    }
    /// <summary>
    /// Spawns a missile 13 units above the boss in lane _roadPosID (0 left, 1 centre, 2 right) and
    /// starts its flight. The position must be set before Init, because Init offsets the flight
    /// path by the current position.
    /// </summary>
    void CreateBullet(int _roadPosID)
    {
        string strBulletName = "BossFire";
        GameObject bulletObj = null;
        // Reuses the first inactive pooled object with this name; a newly created one gets the
        // name so that later searches can find it.
        for (int iBullet = 0; iBullet < m_lstBulletObject.Count; iBullet++)
        {
            if (!m_lstBulletObject[iBullet].activeSelf && m_lstBulletObject[iBullet].name == strBulletName)
            {
                bulletObj = m_lstBulletObject[iBullet];
                break;
            }
        }
        if (bulletObj == null)
        {
            bulletObj = Instantiate(bossFireObj) as GameObject;
            bulletObj.name = strBulletName;
            m_lstBulletObject.Add(bulletObj);
        }
        bulletObj.SetActive(true);
        bulletObj.transform.eulerAngles = Vector3.zero;

        SEHBossMissile missileEff = bulletObj.GetComponent<SEHBossMissile>();
        float fSelectX = 0;
        if (m_iSelectRoadPos == 0)
        {
            fSelectX = m_fPosX;
        }
        else
        {
            fSelectX = m_fPosX2;
        }
        switch(_roadPosID)
        {
            case 0:
                bulletObj.transform.position = this.transform.position + new Vector3(-fSelectX, 13.0f, 0);
                break;
            case 1:
                bulletObj.transform.position = this.transform.position + new Vector3(0, 13.0f, 0);
                break;
            case 2:
                bulletObj.transform.position = this.transform.position + new Vector3(fSelectX, 13.0f, 0);
                break;
        }

        // Sets the path's y angle to 180 before Init generates the path.
        missileEff.m_axisAngel.y = 180.0f;
        missileEff.Init();

        SEHAudioManager.Instance.PlayAudio("boss_atk2", false, true, AudioType.Sound);
    }

    /// <summary>
    /// With _across true, BossShockWave1 is placed at the centre 2 units up. With false,
    /// BossShockWave2 goes near the ground in a lane chosen by Random.Range(0, 3), which returns 0,
    /// 1 or 2.
    /// </summary>
    void CreateShockWave(bool _across)
    {
        string strBulletName = string.Empty;
        if (_across)
        {
            strBulletName = "BossShockWave1";
        }
        else
        {
            strBulletName = "BossShockWave2";
        }
        GameObject bulletObj = null;
        for (int iBullet = 0; iBullet < m_lstBulletObject.Count; iBullet++)
        {
            if (!m_lstBulletObject[iBullet].activeSelf && m_lstBulletObject[iBullet].name == strBulletName)
            {
                bulletObj = m_lstBulletObject[iBullet];
                break;
            }
        }
        if (bulletObj == null)
        {
            if (_across)
            {
                bulletObj = Instantiate(bossShockWaveObj1) as GameObject;
            }
            else
            {
                bulletObj = Instantiate(bossShockWaveObj2) as GameObject;
            }
            bulletObj.name = strBulletName;
            m_lstBulletObject.Add(bulletObj);
        }
        bulletObj.SetActive(true);

        float fSelectX = 0;
        if (m_iSelectRoadPos == 0)
        {
            fSelectX = m_fPosX;
        }
        else
        {
            fSelectX = m_fPosX2;
        }

        if (_across)
        {
            bulletObj.transform.position = this.transform.position + new Vector3(0, 2.0f, 0);
            SEHAudioManager.Instance.PlayAudio("boss_atk4", false, true, AudioType.Sound);
        }
        else
        {
            int ranPos = Random.Range(0, 3);
            if (ranPos == 0)
            {
                bulletObj.transform.position = this.transform.position + new Vector3(0, 0.1f, 0);
            }
            else if (ranPos == 1)
            {
                bulletObj.transform.position = this.transform.position + new Vector3(-fSelectX, 0.1f, 0);
            }
            else if (ranPos == 2)
            {
                bulletObj.transform.position = this.transform.position + new Vector3(fSelectX, 0.1f, 0);
            }
            SEHAudioManager.Instance.PlayAudio("boss_atk3", false, true, AudioType.Sound);
        }
        // Rotation is zeroed so that the wave's local backward movement runs along world -z.
        bulletObj.transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Places a thunder strike just above the ground, 31 units ahead of the player in world space
    /// rather than relative to the boss, in lane _roadPosID.
    /// </summary>
    void CreateThunder(int _roadPosID)
    {
        string strBulletName = "BossThunder";
        GameObject bulletObj = null;
        for (int iBullet = 0; iBullet < m_lstBulletObject.Count; iBullet++)
        {
            if (!m_lstBulletObject[iBullet].activeSelf && m_lstBulletObject[iBullet].name == strBulletName)
            {
                bulletObj = m_lstBulletObject[iBullet];
                break;
            }
        }
        if (bulletObj == null)
        {
            bulletObj = Instantiate(bossBossThunder) as GameObject;
            bulletObj.name = strBulletName;
            m_lstBulletObject.Add(bulletObj);
        }
        bulletObj.SetActive(true);
        bulletObj.transform.eulerAngles = Vector3.zero;

        float fPos = SEHCharacterManager.Instance.pPlayer.transform.position.z;
        fPos += 31.0f;
        float fSelectX = 0;
        if (m_iSelectRoadPos == 0)
        {
            fSelectX = m_fPosX;
        }
        else
        {
            fSelectX = m_fPosX2;
        }
        switch (_roadPosID)
        {
            case 0:
                bulletObj.transform.position = new Vector3(-fSelectX, 0.02f, fPos);
                break;
            case 1:
                bulletObj.transform.position = new Vector3(0, 0.02f, fPos);
                break;
            case 2:
                bulletObj.transform.position = new Vector3(fSelectX, 0.02f, fPos);
                break;
        }
        SEHAudioManager.Instance.PlayAudio("boss_atk1", false, true, AudioType.Sound);
    }

    /// <summary>
    /// Minions use their own pool. The show type is set before the object is activated, and the
    /// minion is placed just above the ground at the boss's z; any road other than 0 or 1 uses the
    /// right lane.
    /// </summary>
    void CreateBossSon(int _roadPosID)
    {
        GameObject bossSonObj1 = null;
        for (int iSon = 0; iSon < m_lstBossSonObj.Count; iSon++)
        {
            if (!m_lstBossSonObj[iSon].activeSelf)
            {
                bossSonObj1 = m_lstBossSonObj[iSon];
                break;
            }
        }
        if (bossSonObj1 == null)
        {
            bossSonObj1 = Instantiate(bossSonObj) as GameObject;
            m_lstBossSonObj.Add(bossSonObj1);
        }

        bossSonObj1.GetComponent<SEHBossSon>().SetShowType(SEHBossSon.ShowType.FallDown);
        bossSonObj1.SetActive(true);

        float fSelectX = 0;
        if (m_iSelectRoadPos == 0)
        {
            fSelectX = m_fPosX;
        }
        else
        {
            fSelectX = m_fPosX2;
        }
        switch (_roadPosID)
        {
            case 0:
                bossSonObj1.transform.position = new Vector3(-fSelectX, 0.02f, this.transform.position.z);
                break;
            case 1:
                bossSonObj1.transform.position = new Vector3(0, 0.02f, this.transform.position.z);
                break;
            default:
                bossSonObj1.transform.position = new Vector3(fSelectX, 0.02f, this.transform.position.z);
                break;
        }
    }

    /// <summary>
    /// Guide triggers are instantiated fresh each time, not pooled or tracked for OnDestroy, and
    /// placed at x 0, 20 units ahead of the player. Types 0, 1 and 2 load BossGuideTrigger1, 2 and
    /// 3.
    /// </summary>
    void CreateGuideTrigger(int _type) 
    {
        GameObject bulletObj = null;
        switch (_type)
        {
            case 0:
                bulletObj = Instantiate(Resources.Load("Prefabs/Boss/BossGuideTrigger1")) as GameObject;
                break;
            case 1:
                bulletObj = Instantiate(Resources.Load("Prefabs/Boss/BossGuideTrigger2")) as GameObject;
                break;
            case 2:
                bulletObj = Instantiate(Resources.Load("Prefabs/Boss/BossGuideTrigger3")) as GameObject;
                break;
        }
        bulletObj.transform.position = new Vector3(0, 0, SEHCharacterManager.Instance.pPlayer.transform.position.z + 20.0f);
    }

    /// <summary>
    /// Keeps the boss within a z-distance of 98 to 101 units from the player. Closer than 98 it
    /// steps 0.75 per call, farther than 101 it steps 0.3, and otherwise 0.5; only z changes.
    /// </summary>
    void MoveLogic()
    {
        Vector3 pos = this.transform.position;

        if (Mathf.Abs(SEHCharacterManager.Instance.pPlayer.transform.position.z - this.transform.position.z) < 98.0f)
        {
            pos.z += m_fSpeed * 0.02f * 1.5f;
        }
        else if (Mathf.Abs(SEHCharacterManager.Instance.pPlayer.transform.position.z - this.transform.position.z) > 101.0f)
        {
            pos.z += m_fSpeed * 0.02f * 0.6f;
        }
        else
        {
            pos.z += m_fSpeed * 0.02f;
        }

        this.transform.position = pos;
    }

    /// <summary>
    /// Drops 50 coin props at one point 10 units above the boss through the scene section manager.
    /// </summary>
    void CreateDieCoin()
    {
        for (int iCoin = 0; iCoin < 50; iCoin++)
		{
            SceneSectionManager.Instance.AddProp("41002", "Prefabs/GameScene/Prop/ttm_prop_ybgAuto", this.transform.position + new Vector3(0, 10.0f, 0));
		}
    }

    /// <summary>
    /// Parses an attack script into three parallel lists that share an index. The bullet type added
    /// for every entry is 1, so FixedUpdate takes the shockwave branch for each one, and the fire
    /// road comes from the third field.
    /// </summary>
    void SetAtkData(string[] _atkData)
    {
        m_atkData = _atkData;
        m_lstBulletTypes.Clear();
        m_lstFireDis.Clear();
        m_lstFireRoad.Clear();
        for (int iAtk = 0; iAtk < m_atkData.Length; iAtk++)
        {
            string[] keyAry;
            keyAry = m_atkData[iAtk].Split('|');

            m_lstBulletTypes.Add(1);
            m_lstFireDis.Add(float.Parse(keyAry[0]));
            m_lstFireRoad.Add(int.Parse(keyAry[2]));
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so scripts 1, 2 and 3 are equally
    /// likely.
    /// </summary>
    void SetRandAtkData()
    {
        int atkDataType = Random.Range(0, 3);
        switch (atkDataType)
        {
            case 0:
                SetAtkData(m_atkData1);
                break;
            case 1:
                SetAtkData(m_atkData2);
                break;
            case 2:
                SetAtkData(m_atkData3);
                break;
        }
    }

    /// <summary>
    /// Overwrites the shared mBossBlood and hands it to the UI.
    /// </summary>
    private void DisplayBossBloodUI(int curHp, int maxHp)
    {
        mBossBlood.pCurHp = curHp;
        mBossBlood.pMaxHp = maxHp;

		SingletonNoMono<RCUILogic>.Instance.SetBossBloodUpdate(mBossBlood);
    }

    /// <summary>
    /// States run None, Show and Wait, then Fire and Move alternate until Die and Destory.
    /// </summary>
    public enum BossStatus
    {
        None,
        Show,
        Wait,
        Fire,
        Move,
        Die,
        Destory
    }
    public enum BossMoveStatus
    {
        Delay,
        Move,
        Next
    }
}
