/*
 * Sets up a section as a series of small steps that a caller runs in order, then lets the
 * inherited per-frame update run. InitStep0 lowers SectionStateFlag so SectionLogicUpdate ignores
 * frames, and InitStep1 hands the level to SectionData. InitStep2 creates the SectionLogic that
 * every later step uses. The InitStep2_* steps preload roads one or two at a time and prepare
 * props, InitStep3 and InitStep5 initialise the SectionLogic, and InitStep6 raises the flag again.
 * The single instance is created on first access and is shared with PlaneSectionManager, which
 * forwards frame updates and spawn requests to it.
 */
using UnityEngine;

public class CommonSectionLogic : SceneSectionLogic
{
    /// <summary>
    /// Created on first read of Instance and kept afterwards, so later sections reuse this object,
    /// with InitStep2 replacing its sLogic.
    /// </summary>
    private static CommonSectionLogic mInstance = null;
    static Vector3 StartOffsetPositon = new Vector3(0f, 0f, 116f);

    public static CommonSectionLogic Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new CommonSectionLogic();

            return mInstance;
        }
    }

    /// <summary>
    /// Road keys read by PreLoadRoad. Each of the 37 entries, indices 0 to 36, is preloaded once
    /// across the InitStep2_* methods. Any other index throws IndexOutOfRangeException.
    /// </summary>
    private string[] RoadIDName = new string[]
    {
        "30002","30003","30004","30005","30006","30007","30008","30009","30010","30011","30012","30013","30014","30015","30016",
        "30017","30018","30019","31004","31005","31006","31007","31008","31009","31011","31012","31013","31014","31015","31016",
        "31017","31018","31019","31020","31021","31022","31023"
    };

    /// <summary>
    /// The base Init is empty, so this only has SectionData restore the level scene; the InitStep
    /// methods are not called from here.
    /// </summary>
    public override void Init(int level = 0, int baseData = 0)
    {
        base.Init(level, baseData);

        SectionData.Instance.RecoverLevelScene();

    }

    /// <summary>
    /// 预加载道路
    /// </summary>
    /// <param name="id"></param>
    private void PreLoadRoad(int id)
    {
        // The same array entry serves both as the road name and as the key into pUnitPathEditor,
        // whose Path is passed on with a fixed 2. Needs sLogic from InitStep2.
        sLogic.PreloadRoad(RoadIDName[id], CfgCollectorManager.Instance.pUnitPathEditor[RoadIDName[id]].Path, 2);
    }

    public void InitStep0()
    {
        // Lowering the flag first keeps the inherited SectionLogicUpdate away from sLogic while
        // the following steps rebuild it.
        SectionStateFlag = false;
        SectionData.Instance.Init_0();
    }

    public void InitStep1(int level = 0)
    {
        SectionData.Instance.Init(level);
    }

    public void InitStep2()
    {
        // 实例初始化
        sLogic = new SectionLogic();

    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_1()
    {
        // Index 0 is paired with 30 here, and the next six steps pair 1–31 through 6–36, so both
        // parts of the array load side by side.
        PreLoadRoad(0);
        PreLoadRoad(30);
    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_2()
    {
        PreLoadRoad(1);
        PreLoadRoad(31);
    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_3()
    {
        PreLoadRoad(2);
        PreLoadRoad(32);
    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_4()
    {
        PreLoadRoad(3);
        PreLoadRoad(33);
    }


    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_5()
    {
        PreLoadRoad(4);
        PreLoadRoad(34);
    }


    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_6()
    {
        PreLoadRoad(5);
        PreLoadRoad(35);
    }


    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_7()
    {
        PreLoadRoad(6);
        PreLoadRoad(36);
    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_8()
    {
        PreLoadRoad(7);
    }


    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_9()
    {
        PreLoadRoad(8);
    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_10()
    {
        PreLoadRoad(9);
    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_11()
    {
        PreLoadRoad(10);
    }

    /// <summary>
    /// 初始化 道路预加载
    /// </summary>
    public void InitStep2_12()
    {
        PreLoadRoad(11);
    }

    /// <summary>
    /// 初始化 道路预加载Before
    /// </summary>
    public void InitStep2_13()
    {
        // Props are prepared after roads 0–11 and 30–36 are preloaded and before roads 12–29.
        sLogic.Init_Before_Props();
    }

    public void InitStep2_14()
    {
        PreLoadRoad(12);
    }

    public void InitStep2_15()
    {
        PreLoadRoad(13);
    }

    public void InitStep2_16()
    {
        PreLoadRoad(14);
    }

    public void InitStep2_17()
    {
        PreLoadRoad(15);
    }

    public void InitStep2_18()
    {
        PreLoadRoad(16);
    }

    public void InitStep2_19()
    {
        PreLoadRoad(17);
    }

    public void InitStep2_20()
    {
        PreLoadRoad(18);
    }

    public void InitStep2_21()
    {
        PreLoadRoad(19);
    }

    public void InitStep2_22()
    {
        PreLoadRoad(20);
    }

    public void InitStep2_23()
    {
        PreLoadRoad(21);
    }

    public void InitStep2_24()
    {
        PreLoadRoad(22);
    }

    public void InitStep2_25()
    {
        PreLoadRoad(23);
    }

    public void InitStep2_26()
    {
        PreLoadRoad(24);
    }

    public void InitStep2_27()
    {
        PreLoadRoad(25);
    }

    public void InitStep2_28()
    {
        PreLoadRoad(26);
    }

    public void InitStep2_29()
    {
        PreLoadRoad(27);
    }

    public void InitStep2_30()
    {
        PreLoadRoad(28);
    }

    public void InitStep2_31()
    {
        PreLoadRoad(29);
    }


    public void InitStep3()
    {
        // 初始化部件数据
        sLogic.InitExternalData(StartOffsetPositon);
        // External data with the fixed start offset goes in before InitData runs.
        sLogic.InitData();
    }

    public void InitStep4()
    {

    }

    public void InitStep5()
    {
        //初始化逻辑运作
        sLogic.InitThirdRoadStep();
    }

    public void InitStep6()
    {
        // Reopens SectionLogicUpdate; until this runs, PlaneSectionManager's per-frame calls
        // return early.
        SectionStateFlag = true;
    }

}
