/*
 * Drives a boss whose root advances along world z at a speed set by its distance from the player,
 * while its child model replays a looping list of timed local moves. Start takes the first child
 * as the model and enters Comeon. Each Update first pushes the root forward, and after three
 * seconds SetBossStatus(Move) parses the move strings into three parallel lists. The Delay, Move
 * and Next sub-states walk those lists by a shared index and timer. SubHp lowers a counter that
 * starts at 50, and pressing H spawns a BossSon101 prefab at the boss.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;



public class SEHBossLogic : MonoBehaviour {

    /// <summary>
    /// BOSS状态
    /// </summary>
    public enum BossStatus
    {
        Comeon,//入场
        Move,//移动
        Attack,//攻击
        Die,//死亡
    }

    public enum BossMoveStatus
    {
        Delay,
        Move,//移动
        Next,//下一个动作
    }

    private BossStatus m_bossStatus;
    private BossMoveStatus m_bossMoveStatus;

    private GameObject m_bossModel;
    private string[] m_strAryMoveType = new string[0];

    /// <summary>
    /// Each entry reads delay|need time|x|y|z: seconds to wait, seconds the move should take, and
    /// the model's local target; e.g. "0|1|2|0|-7" waits 0 s, then reaches (2,0,-7) in 50 steps.
    /// </summary>
    private string[] m_strAryMoveType1 = new string[]
    {
        "0|0.5|-2|0|-9",
        "0|1|2|0|-7",
        "0.5|1|2|0|-7",
        "0|0.5|0|0|0",
        "2|0|0|0|0"
    };
    //Boss的速度服从右方向飞行器的方向和速度
    private float m_fFollowSpeed = 25;
    /// <summary>
    /// Filled together, one element per entry, so all three lists share one length and are read
    /// with m_iIndex.
    /// </summary>
    private List<float>  m_lstMoveDelayTime = new List<float>();
    private List<float> m_lstMoveNeedTime = new List<float>();
    private List<Vector3> m_lstMovePos = new List<Vector3>();
    /// <summary>
    /// Per-Update offset added to the model's local position while in the Move sub-state.
    /// </summary>
    private Vector3 m_movePosDir;
    private float m_fMovePosSpeed;
    private int m_iIndex;
    /// <summary>
    /// Shared by Comeon and the Move sub-states; entering Move does not reset it.
    /// </summary>
    private float m_fUpdateTime;
    private int m_iMaxHp = 50;
    private int m_iHp;
    private List<GameObject> m_lstBossSonObj = new List<GameObject>();

	// Use this for initialization
	void Start () {
	    // Requires at least one child; the model is moved in local space under the root.
	    m_bossModel = transform.GetChild(0).gameObject;
        SetBossStatus(BossStatus.Comeon);
        m_iHp = m_iMaxHp;
	}
    
	// Update is called once per frame
	void Update () {

        // Runs before the state switch in every state, so the root keeps advancing during Comeon
        // as well.
        MoveLogic();

        switch (m_bossStatus)
        {
            case BossStatus.Comeon:
                m_fUpdateTime += Time.deltaTime;
                if (m_fUpdateTime >= 3)
                {
                    SetBossStatus(BossStatus.Move);
                }
                break;
            case BossStatus.Move:
                {
                    //所有Boss的机制都建立在动作序列式编辑的基础上
                    m_fUpdateTime += Time.deltaTime;

                    switch (m_bossMoveStatus)
                    {
                        case BossMoveStatus.Delay:
                            {
                                // On the first check the timer still holds at least 3 s from
                                // Comeon; afterwards Next zeroes it before each wait.
                                if (m_fUpdateTime >= m_lstMoveDelayTime[m_iIndex])
                                {
                                    //这里声明一个方向从minPos=>maxPos
                                    float moveSpeed = 1 / m_lstMoveNeedTime[m_iIndex] * 0.02f;
                                    Vector3 tempMaxMinPos = m_lstMovePos[m_iIndex] - m_bossModel.transform.localPosition;

                                    // With need time 0 (the last entry) the speed is 1/0,
                                    // infinity; zero offset times infinity would give NaN, so the
                                    // case where target and model both sit at the origin forces a
                                    // zero direction.
                                    if (Vector3.Distance(m_lstMovePos[m_iIndex], Vector3.zero)==0 && Vector3.Distance(m_bossModel.transform.localPosition, Vector3.zero) == 0)
                                    {

                                        m_movePosDir = Vector3.zero;

                                    }
                                    else
                                    {

                                        // Entry 0 from the origin: (-2,0,-9) * 0.04 =
                                        // (-0.08,0,-0.36) per step.
                                        m_movePosDir = tempMaxMinPos * moveSpeed;
                                    }
                                
                                    m_bossMoveStatus = BossMoveStatus.Move;
                                }
                            }
                            break;
                        case BossMoveStatus.Move:
                            {
                                //选择移动逻辑
                                //根据需要时间求移动速度
                                //对应余量，如果距离小于0.01就移动下一个
                                Vector3 tempBossPos = m_bossModel.transform.localPosition;
                                m_bossModel.transform.localPosition = new Vector3(tempBossPos.x + m_movePosDir.x, tempBossPos.y + m_movePosDir.y, tempBossPos.z + m_movePosDir.z);
                                // The 0.05 tolerance ends the move; snapping to the target makes
                                // the next offset start from the exact point.
                                if (Vector3.Distance(m_bossModel.transform.localPosition, m_lstMovePos[m_iIndex])<=0.05f)
                                {
                                    m_bossModel.transform.localPosition = m_lstMovePos[m_iIndex];
                                    m_bossMoveStatus = BossMoveStatus.Next;
                                }
                            }
                            break;
                        case BossMoveStatus.Next:
                            {
                                m_iIndex++;
                                // Wrapping to 0 makes the sequence loop for as long as the boss
                                // stays in Move.
                                if (m_iIndex >= m_lstMovePos.Count)
                                {
                                    m_iIndex = 0;
                                }
                                m_fUpdateTime = 0;
                                m_bossMoveStatus = BossMoveStatus.Delay;
                            }
                            break;
                    }
                }
                break;
            case BossStatus.Attack:
                break;
            case BossStatus.Die:
                break;
            default:
                break;
        }

        // Spawns a child prefab at the root position, without the FallDown setup used by
        // CreateBossSon.
        if (Input.GetKeyDown(KeyCode.H))
        {
            GameObject obj = GameObject.Instantiate(Resources.Load("Prefabs/GameScene/Prop/BossSon101")) as GameObject;
            obj.transform.position = transform.position;
        }
	}


    public void SubHp(int _sub)
    {
        // Not clamped, so the count can go below zero.
        m_iHp -= _sub;
        if (m_iHp <= 0)
        {
        }
        
    }


    //设置Boss状态
    private void SetBossStatus(BossStatus _bossStatus)
    {
        // Setting a state again runs its setup again, e.g. Move reparses the strings and restarts
        // at entry 0.
        m_bossStatus = _bossStatus;
        switch (m_bossStatus)
        {
            case BossStatus.Comeon:
                m_fUpdateTime = 0;
                break;
            case BossStatus.Move:
                {
                    //boss出现后开始移动，对数据进行解析
                    m_strAryMoveType = m_strAryMoveType1;
                    // Cleared first so that entering Move again does not append a second copy of
                    // every entry.
                    m_lstMoveDelayTime.Clear();
                    m_lstMoveNeedTime.Clear();
                    m_lstMovePos.Clear();

                    for (int i = 0; i < m_strAryMoveType.Length; ++i)
                    {
                        // An entry with fewer than five fields throws IndexOutOfRangeException on
                        // the reads below.
                        string[] arySingle = m_strAryMoveType[i].Split('|');
                        // float.Parse uses the invariant culture and throws on malformed entries.
                        m_lstMoveDelayTime.Add(float.Parse(arySingle[0], CultureInfo.InvariantCulture));
                        m_lstMoveNeedTime.Add(float.Parse(arySingle[1], CultureInfo.InvariantCulture));
                        Vector3 posSingle = new Vector3(float.Parse(arySingle[2], CultureInfo.InvariantCulture), float.Parse(arySingle[3], CultureInfo.InvariantCulture), float.Parse(arySingle[4], CultureInfo.InvariantCulture));
                        m_lstMovePos.Add(posSingle);
                    }

                    m_iIndex = 0;
                    m_bossMoveStatus = BossMoveStatus.Delay;
                }
                break;
            case BossStatus.Attack:
                break;
            case BossStatus.Die:
                break;
            default:
                break;
        }
    }



    private void MoveLogic()
    {
        Vector3 pos = transform.position;
        // Speed depends on the z gap to the player: 1.5 times for under 100, 0.6 times for over
        // 105, and the base speed in between.
        if (Mathf.Abs(SEHCharacterManager.Instance.pPlayer.transform.position.z - transform.position.z) < 100)
        {
            // 25 * 0.02 * 1.5 = 0.75 units per Update call, not scaled by Time.deltaTime.
            pos.z += m_fFollowSpeed * 0.02f * 1.5f;
        }
        else if (Mathf.Abs(SEHCharacterManager.Instance.pPlayer.transform.position.z - transform.position.z) >105)
        {
            // 25 * 0.02 * 0.6 = 0.3 units per call.
            pos.z += m_fFollowSpeed * 0.02f * 0.6f;
        }
        else
        {
            // Gap from 100 to 105 inclusive: 0.5 units per call.
            pos.z += m_fFollowSpeed * 0.02f;
        }
        transform.position = pos;


    }


    private void CreateBossSon()
    {
        GameObject bossSon = GameObject.Instantiate(Resources.Load("Prefabs/GameScene/Prop/BossSon101")) as GameObject;
        // Assumes the prefab carries SEHBossSon; the spawned object is also kept in
        // m_lstBossSonObj.
        bossSon.GetComponent<SEHBossSon>().SetShowType(SEHBossSon.ShowType.FallDown);

        bossSon.transform.position = transform.position;
        m_lstBossSonObj.Add(bossSon);
    }

}
