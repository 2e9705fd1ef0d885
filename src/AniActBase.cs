/*
 * Runs a scripted robot from a config action list. ResetBaseData loads the list. On each
 * UpdateBehaviour call, UpdateRule moves to the next entry once the current entry's distance or
 * time budget is used up; the robot then moves and fires an animator trigger when its behaviour
 * changes. Time is counted in fixed FIXDEATTIME steps per update, not real time. Init must run
 * first, because it finds the animator and clears the counters. StartAni then sets a short idle
 * before the first entry. Once a subclass sets DieFlag, updates play only the fling-away death
 * motion.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 行为的基类
/// </summary>
public class AniActBase : AniBase
{
    /// <summary>
    /// action node 命名
    /// </summary>
    protected const string ColliderName = "Collider";

    /// <summary>
    /// Animator trigger names; the Back and Forward triggers are passed as string literals in
    /// UpdateBehaviour instead.
    /// </summary>
    protected const string ActionLeftKeyName = "Left";
    protected const string ActionRightKeyName = "Right";
    protected const string ActionJumpKeyName = "Jump";

    protected string ActionUseName;

    protected Animator ColliderAni;

    protected string ActionLeftName;
    protected string ActionRightName;
    protected string ActionJumpName;
    protected string ActionBackName;
    protected string ActionForwardName;

    /// <summary>
    /// mRobotBehaviour is the behaviour chosen by the script; curRobotBehaviour is the one whose
    /// trigger was last fired, so a trigger fires once per change and not on every update.
    /// </summary>
    [HideInInspector]
    public Robot2Behaviour mRobotBehaviour;
    [HideInInspector]
    public Robot2Behaviour curRobotBehaviour;

    /// <summary>
    /// 速度常量
    /// </summary>
    public float LRSpeed = 3;
    /// <summary>
    /// Each update moves speed times FIXDEATTIME along the Init rotation, so the default 3 gives
    /// 0.03 units per update.
    /// </summary>
    public float BFSpeed = 3;
    public float DieSpeed = 1.5f;

    /// <summary>
    /// 死亡标志
    /// </summary>
    protected bool DieFlag = false;
    /// <summary>
    /// 死亡速度
    /// </summary>
    protected float m_fDieSpeed = 0.0f;

    /// <summary>
    /// Euler angles; the death motion travels along this rotation's forward axis.
    /// </summary>
    protected Vector3 mDieDir;

    protected Vector3 RobotTargetOffV3;

    /// <summary>
    /// Distance moved since the current script entry began; UpdateRule compares its squared length
    /// with RobotMoveSqr.
    /// </summary>
    protected Vector3 curRobot2V3Offset;
    protected float RobotMoveSqr;

    /// <summary>
    /// Grows by FIXDEATTIME per update in Idle and the jump behaviours; UpdateRule compares it with
    /// RobotIdleTime.
    /// </summary>
    protected float curRobotIdleTime;
    protected float RobotIdleTime;

    /// <summary>
    /// 0.5 at 0.01 per update means about 50 idle updates before the first scripted entry is read.
    /// </summary>
    protected static float StartIdleTime = 0.5f;
    protected static float MaxTime = 10f;

    /// <summary>
    /// Fallback caps for whichever budget an entry does not set: 400 squared is 20 units of
    /// movement, and 10 is 1000 updates of time.
    /// </summary>
    protected static float MaxDic = 400f;
    /// <summary>
    /// 当前执行的动 作
    /// </summary>
    protected int curid = 0;
    /// <summary>
    /// 动作组
    /// </summary>
    protected List<RobotAction> RobotListAction;

    public override void Init()
    {
        base.Init();
        curid = 0;
        RobotMoveSqr = 0;
        RobotIdleTime = 0;
        curRobotIdleTime = 0;
        curRobot2V3Offset = Vector3.zero;

        DieFlag = false;
        m_fDieSpeed = 0;

        // Expects child 0 to hold a "Collider" child whose first child carries the Animator; any
        // other hierarchy throws here.
        ColliderAni = transform.GetChild(0).Find(ColliderName).GetChild(0).GetComponent<Animator>();
        ColliderAni.SetTrigger(IdleKeyName);

        // Clears the spin that the death motion applies to child 0, so a reused object starts
        // level.
        transform.GetChild(0).localEulerAngles = Vector3.zero;

    }
    public override void ResetBaseData(int baseData)
    {
        base.ResetBaseData(baseData);

        // The action list is looked up by the base data id as a string; UpdateRule needs it to be
        // non-empty.
        RobotListAction = CfgCollectorManager.Instance.pUnitRobotEditor[baseData.ToString()];
    }
    public override void StartAni()
    {
        base.StartAni();

        mRobotBehaviour = Robot2Behaviour.Idle;

        // Init left both budgets at 0, and 0 > 0 is false, so nothing advances until this budget
        // of 0.5 is passed.
        RobotIdleTime = StartIdleTime;
    }

    private void UpdateRule()
    {
        // Advances when either budget is exceeded. For example, a Left entry with Parameter "9"
        // ends after more than 3 units, which is 101 steps of 0.03 at LRSpeed 3.
        if (curRobot2V3Offset.sqrMagnitude > RobotMoveSqr || curRobotIdleTime > RobotIdleTime)
        {
            curRobot2V3Offset = Vector3.zero;
            curRobotIdleTime = 0f;

            // Both caps are restored first, so the entry below overrides just one of them and the
            // other stays at its cap.
            RobotMoveSqr = MaxDic;
            RobotIdleTime = MaxTime;

            // Parameter must be integer text or int.Parse throws; it is a time for timed types and
            // a squared distance for move types.
            int time = int.Parse(RobotListAction[curid].Parameter);
            int type = int.Parse(RobotListAction[curid].Type);

            // Types 0, 3, 4 and 5 set a time budget; types 1, 2, 6 and 7 set a squared-distance
            // budget. Any other type keeps the previous behaviour but with both caps.
            switch (type)
            {
                case 0:
                    mRobotBehaviour = Robot2Behaviour.Idle;
                    RobotIdleTime = time;
                    break;
                case 1:
                    mRobotBehaviour = Robot2Behaviour.Left;
                    RobotMoveSqr = time;
                    break;
                case 2:
                    mRobotBehaviour = Robot2Behaviour.Right;
                    RobotMoveSqr = time;
                    break;
                case 3:
                    mRobotBehaviour = Robot2Behaviour.Jump;
                    RobotIdleTime = time;
                    break;
                case 4:
                    mRobotBehaviour = Robot2Behaviour.JumpLeft;
                    RobotIdleTime = time;
                    break;
                case 5:
                    mRobotBehaviour = Robot2Behaviour.JumpRight;
                    RobotIdleTime = time;
                    break;
                case 6:
                    mRobotBehaviour = Robot2Behaviour.Back;
                    RobotMoveSqr = time;
                    break;
                case 7:
                    mRobotBehaviour = Robot2Behaviour.Forward;
                    RobotMoveSqr = time;
                    break;
                default:
                    break;
            }

            // Wraps to entry 0 after the last entry, so the script loops.
            curid = (curid + 1) % RobotListAction.Count;
        }
    }
    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);

        // Bit 8 of state, for example state 256, suspends the robot entirely, including the death
        // motion.
        if ((state >> 8 & 1) == 1)
            return;

        if (DieFlag)
        {
                #region 死亡效果
            // The speed grows by 0.2 each update, so the fling accelerates: the first step is 0.2
            // × DieSpeed, or 0.3 units with the default 1.5.
            m_fDieSpeed += 0.2f;
            // Translate defaults to local space, so mDieDir is applied relative to the robot's
            // current orientation.
            transform.Translate(Quaternion.Euler(mDieDir) * Vector3.forward * m_fDieSpeed * DieSpeed);
            transform.GetChild(0).Rotate(Vector3.up * 10f);
            // The robot deactivates once it is more than 100 units from the supplied position.
            if (Vector3.Distance(pos, transform.position) > 100)
            {
                gameObject.SetActive(false);
            }
            return;
            #endregion
        }

        // Runs before the switch, so a newly chosen entry takes effect in this same update.
        UpdateRule();

        switch (mRobotBehaviour)
        {
            case Robot2Behaviour.None:
                break;
            case Robot2Behaviour.Idle:
                #region 待机动作

                if (curRobotBehaviour != Robot2Behaviour.Idle)
                {
                    curRobotBehaviour = Robot2Behaviour.Idle;
                    ColliderAni.SetTrigger(IdleKeyName);
                }

                curRobotIdleTime += FIXDEATTIME;

                break;
            #endregion
            case Robot2Behaviour.Left:
                #region 左移动作

                if (curRobotBehaviour != Robot2Behaviour.Left)
                {
                    curRobotBehaviour = Robot2Behaviour.Left;
                    ColliderAni.SetTrigger(ActionLeftKeyName);
                }
                MoveOffset(Vector3.left, LRSpeed);

                break;
            #endregion
            case Robot2Behaviour.Right:
                #region 右移动作

                if (curRobotBehaviour != Robot2Behaviour.Right)
                {
                    curRobotBehaviour = Robot2Behaviour.Right;
                    ColliderAni.SetTrigger(ActionRightKeyName);
                }
                MoveOffset(Vector3.right, LRSpeed);

                break;
            #endregion
            case Robot2Behaviour.Jump:
                #region 跳自身动作

                if (curRobotBehaviour != Robot2Behaviour.Jump)
                {
                    curRobotBehaviour = Robot2Behaviour.Jump;
                    ColliderAni.SetTrigger(ActionJumpKeyName);
                }

                curRobotIdleTime += FIXDEATTIME;

                break;
            #endregion
            case Robot2Behaviour.JumpLeft:
                #region 左跳动作

                if (curRobotBehaviour != Robot2Behaviour.JumpLeft)
                {
                    curRobotBehaviour = Robot2Behaviour.JumpLeft;
                    ColliderAni.SetTrigger(ActionJumpKeyName);
                }

                // JumpLeft both moves and counts time. It ends on its time Parameter or at the
                // 20-unit movement cap, whichever comes first.
                MoveOffset(Vector3.left, LRSpeed);
                curRobotIdleTime += FIXDEATTIME;

                break;
            #endregion
            case Robot2Behaviour.JumpRight:
                #region 右跳动作

                if (curRobotBehaviour != Robot2Behaviour.JumpRight)
                {
                    curRobotBehaviour = Robot2Behaviour.JumpRight;
                    ColliderAni.SetTrigger(ActionJumpKeyName);
                }
                MoveOffset(Vector3.right, LRSpeed);
                curRobotIdleTime += FIXDEATTIME;

                break;
            #endregion
            case Robot2Behaviour.Back:
                #region 后移动作

                if (curRobotBehaviour != Robot2Behaviour.Back)
                {
                    curRobotBehaviour = Robot2Behaviour.Back;
                    ColliderAni.SetTrigger("Back");
                }
                MoveOffset(Vector3.back, BFSpeed);

                break;
            #endregion
            case Robot2Behaviour.Forward:
                #region 前移动作

                if (curRobotBehaviour != Robot2Behaviour.Forward)
                {
                    curRobotBehaviour = Robot2Behaviour.Forward;
                    ColliderAni.SetTrigger("Forward");
                }
                MoveOffset(Vector3.forward, BFSpeed);

                break;
            #endregion
            default:
                break;
        }
    }

    public override void SetRobotBehaviour(Robot2Behaviour RBehaviour)
    {
        base.SetRobotBehaviour(RBehaviour);
    }


    private void MoveOffset(Vector3 Dir, float speed)
    {
        // Lerp from zero by 0.01 is one hundredth of the full vector. The step is rotated by the
        // Init rotation, added to the entry's offset tally and applied to the world position.
        RobotTargetOffV3 = targetQuaternion * Dir * speed;
        Vector3 localoff = Vector3.Lerp(Vector3.zero, RobotTargetOffV3, FIXDEATTIME);
        curRobot2V3Offset += localoff;
        transform.position += localoff;
    }
}
